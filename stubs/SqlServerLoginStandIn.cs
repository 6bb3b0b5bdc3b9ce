// Stand-in for SQL Server, which cannot run here: a small TDS server on 127.0.0.1 that answers a
// client's PRELOGIN and LOGIN7 and nothing more. It accepts the one user and password it was
// started with, refuses any other login, and offers no encryption (use Encrypt=False).
namespace Stubs
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Answers SQL Server logins on 127.0.0.1, each connection on its own thread.
    /// </summary>
    public class SqlServerLoginStandIn : IDisposable
    {
        private const byte PreLoginPacket = 0x12;
        private const byte LoginPacket = 0x10;
        private const byte TabularResultPacket = 0x04;

        private readonly TcpListener listener;
        private readonly string user;
        private readonly string password;

        /// <summary>
        /// Starts listening on the port, or on a free one when the port is 0.
        /// </summary>
        public SqlServerLoginStandIn(int port, string user, string password)
        {
            this.user = user;
            this.password = password;
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.listener.Start();
            Thread acceptor = new Thread(this.Accept);
            acceptor.IsBackground = true;
            acceptor.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)this.listener.LocalEndpoint).Port; }
        }

        public void Dispose()
        {
            this.listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = this.listener.AcceptTcpClient();
                    Thread session = new Thread(() => this.Serve(client));
                    session.IsBackground = true;
                    session.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte[] header = new byte[8];
                    while (true)
                    {
                        stream.ReadExactly(header, 0, 8);
                        byte[] payload = new byte[((header[2] << 8) | header[3]) - 8];
                        stream.ReadExactly(payload, 0, payload.Length);
                        if (header[0] == PreLoginPacket)
                        {
                            Send(stream, PreLoginReply());
                        }
                        else if (header[0] == LoginPacket)
                        {
                            Send(stream, this.LoginReply(payload));
                        }
                    }
                }
                catch (IOException)
                {
                    // The client closed the connection.
                }
            }
        }

        /// <summary>
        /// VERSION and ENCRYPTION options; encryption 0x02 says it is not supported.
        /// </summary>
        private static byte[] PreLoginReply()
        {
            return new byte[]
            {
                0x00, 0x00, 0x0B, 0x00, 0x06,
                0x01, 0x00, 0x11, 0x00, 0x01,
                0xFF,
                0x10, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x02
            };
        }

        /// <summary>
        /// LOGINACK and DONE when the user and password match, else ERROR 18456 and DONE with the
        /// error bit.
        /// </summary>
        private byte[] LoginReply(byte[] login)
        {
            string loginUser = LoginText(login, 40, false);
            string loginPassword = LoginText(login, 44, true);
            MemoryStream reply = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(reply, Encoding.Unicode);
            if (loginUser == this.user && loginPassword == this.password)
            {
                byte[] name = Encoding.Unicode.GetBytes("Stand-in");
                writer.Write((byte)0xAD);
                writer.Write((ushort)(1 + 4 + 1 + name.Length + 4));
                writer.Write((byte)1);
                writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                writer.Write((byte)(name.Length / 2));
                writer.Write(name);
                writer.Write(new byte[] { 0x10, 0x00, 0x00, 0x00 });
                WriteDone(writer, 0x0000);
            }
            else
            {
                byte[] message = Encoding.Unicode.GetBytes("Login failed for user '" + loginUser + "'.");
                writer.Write((byte)0xAA);
                writer.Write((ushort)(4 + 1 + 1 + 2 + message.Length + 1 + 1 + 4));
                writer.Write(18456);
                writer.Write((byte)1);
                writer.Write((byte)14);
                writer.Write((ushort)(message.Length / 2));
                writer.Write(message);
                writer.Write((byte)0);
                writer.Write((byte)0);
                writer.Write(1);
                WriteDone(writer, 0x0002);
            }
            writer.Flush();
            return reply.ToArray();
        }

        private static void WriteDone(BinaryWriter writer, ushort status)
        {
            writer.Write((byte)0xFD);
            writer.Write(status);
            writer.Write((ushort)0);
            writer.Write(0L);
        }

        /// <summary>
        /// The UTF-16LE text whose offset and length stand at this place of LOGIN7; a password's
        /// bytes are XORed with 0xA5 and have their nibbles swapped back.
        /// </summary>
        private static string LoginText(byte[] login, int place, bool isPassword)
        {
            int offset = BitConverter.ToUInt16(login, place);
            int length = BitConverter.ToUInt16(login, place + 2) * 2;
            byte[] text = new byte[length];
            Array.Copy(login, offset, text, 0, length);
            if (isPassword)
            {
                for (int index = 0; index < length; index++)
                {
                    int value = text[index] ^ 0xA5;
                    text[index] = (byte)(((value << 4) & 0xF0) | (value >> 4));
                }
            }
            return Encoding.Unicode.GetString(text);
        }

        private static void Send(NetworkStream stream, byte[] payload)
        {
            byte[] packet = new byte[payload.Length + 8];
            packet[0] = TabularResultPacket;
            packet[1] = 0x01;
            packet[2] = (byte)(packet.Length >> 8);
            packet[3] = (byte)packet.Length;
            payload.CopyTo(packet, 8);
            stream.Write(packet, 0, packet.Length);
        }
    }
}
