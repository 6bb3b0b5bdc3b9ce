/*
 * Checks that SQLDatabaseTester.TestDatabaseConnection returns true only when a SQL Server login
 * over TCP succeeds. It returns false for a wrong password, an empty or null connector, or a port
 * with no listener. Each test instance creates a SqlServerLoginStandIn set up with login tester
 * and password Secret1, reads its Port, and disposes it after the test.
 */
namespace Backend.Tests
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using DataClassBuilder.Net.Dll;
    using DBCompare;
    using Stubs;
    using Xunit;

    public class SQLDatabaseTesterTests : IDisposable
    {
        private readonly SqlServerLoginStandIn server = new SqlServerLoginStandIn(0, "tester", "Secret1");

        public void Dispose()
        {
            this.server.Dispose();
        }

        [Fact]
        public void TestDatabaseConnection_LogsIn()
        {
            Assert.True(SQLDatabaseTester.TestDatabaseConnection(Connector(this.server.Port, "Secret1")));
        }

        [Fact]
        public void TestDatabaseConnection_WrongPasswordIsFalse()
        {
            Assert.False(SQLDatabaseTester.TestDatabaseConnection(Connector(this.server.Port, "Secret2")));
        }

        [Fact]
        public void TestDatabaseConnection_NoConnectionStringIsFalse()
        {
            Assert.False(SQLDatabaseTester.TestDatabaseConnection(new SQLDatabaseConnector()));
            Assert.False(SQLDatabaseTester.TestDatabaseConnection(null));
        }

        [Fact]
        public void TestDatabaseConnection_NothingListeningIsFalse()
        {
            // Binding port 0 lets the system pick a free port; stopping the listener right away
            // leaves that port with nothing listening.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Assert.False(SQLDatabaseTester.TestDatabaseConnection(Connector(port, "Secret1")));
        }

        private static SQLDatabaseConnector Connector(int port, string password)
        {
            SQLDatabaseConnector connector = new SQLDatabaseConnector();
            // Connect Timeout=5 limits how long a failing attempt waits.
            connector.ConnectionString = "Data Source=127.0.0.1," + port + ";User ID=tester;Password=" + password + ";Encrypt=False;Connect Timeout=5";
            return connector;
        }
    }
}
