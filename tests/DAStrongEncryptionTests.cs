namespace Backend.Tests
{
    using System;
    using System.Security.Cryptography;
    using DataClassBuilder.Net.Dll;
    using Xunit;

    public class DAStrongEncryptionTests
    {
        /// <summary>
        /// A code that is not base64 fails in the constructor. An 8-byte code can never decrypt
        /// to the authorization text, so the first one that decrypts at all is a wrong code the
        /// constructor accepts, and it must leave every answer "void".
        /// </summary>
        [Fact]
        public void WithoutTheAuthorizationCode_NothingIsEncrypted()
        {
            Assert.Throws<FormatException>(() => new DAStrongEncryption("wrong!"));
            DAStrongEncryption encryption = null;
            for (long candidate = 0; encryption == null; candidate++)
            {
                try
                {
                    encryption = new DAStrongEncryption(Convert.ToBase64String(BitConverter.GetBytes(candidate)));
                }
                catch (CryptographicException)
                {
                }
            }

            Assert.Equal("void", encryption.EncryptString("secret", "password"));
            Assert.Equal("void", encryption.DecryptString("c2VjcmV0", "password"));
        }
    }
}
