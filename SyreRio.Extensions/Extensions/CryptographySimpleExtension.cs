/*
 * Encrypts and decrypts strings with Rijndael in CBC mode, using a 256-bit key that
 * PasswordDeriveBytes derives from a pass phrase and salt; cipher text is returned as Base64. Two
 * flags hold the setup state: isFirstInit stays true until Init succeeds once, and isDefaultInit
 * turns true when Decrypt runs before any Init. Encrypt refuses to run until Init has succeeded,
 * while Decrypt falls back to the built-in pass phrase and salt. After either flag change, later
 * Init calls only print a message and change nothing.
 */
namespace SyreRio.Extensions.Extensions
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    using SyreRio.Extensions.Interfaces;

    public class CryptographySimpleExtension : ICryptographySimple
    {
        /// <summary>
        /// hashAlgorithm, passwordIterations and keySize feed the key derivation, and initVector
        /// supplies the CBC initial vector. Encrypt and Decrypt must use the same values, or
        /// decryption yields wrong bytes or a padding error.
        /// </summary>
        string hashAlgorithm = "SHA1";
        int passwordIterations = 4;
        string initVector = "@1B2c3D4e5F6g7H8";
        int keySize = 256;

        string passPhrase;
        readonly string defaultPassPhrase;

        string saltValue;
        readonly string defaultSaltValue;

        bool isDefaultInit;
        bool isFirstInit = true;

        public CryptographySimpleExtension()
        {
            this.defaultPassPhrase = "<DEFAULT_PASS_PHRASE>";

            this.passPhrase = this.defaultPassPhrase;

            this.defaultSaltValue = "<DEFAULT_SALT_VALUE>";

            this.saltValue = this.defaultSaltValue;
        }

        /// <summary>
        /// Throws from the constructor when either argument is null, empty or white space, since it
        /// runs the same checks as Init.
        /// </summary>
        public CryptographySimpleExtension(string passPharse, string salt)
        {
            this.PrivateInit(passPharse, salt);
        }

        public void Init(string passPharse, string salt)
        {
            this.PrivateInit(passPharse, salt);
        }

        public string Encrypt(string valueToEncrypt)
        {
            return this.PrivateEncrypt(valueToEncrypt);
        }

        public string Decrypt(string valueToDecrypt)
        {
            return this.PrivateDecrypt(valueToDecrypt);
        }

        private void PrivateInit(string passPharse, string salt)
        {
            if(!this.isDefaultInit)
            {
                if (this.isFirstInit)
                {
                    var isNullOrWhiteSpecePassPharse = string.IsNullOrEmpty(passPharse) || string.IsNullOrWhiteSpace(passPharse);

                    var isNullOrWhiteSpeceSalt = string.IsNullOrEmpty(salt) || string.IsNullOrWhiteSpace(salt);

                    if(isNullOrWhiteSpecePassPharse && isNullOrWhiteSpeceSalt)
                    {
                        throw new Exception("CryptographySimpleExtension.Init(string passPharse, string salt) - params: 'passPharse' and 'salt' is null, empty or white space");
                    }
                    else if (isNullOrWhiteSpecePassPharse && !isNullOrWhiteSpeceSalt)
                    {
                        throw new Exception("CryptographySimpleExtension.Init(string passPharse, string salt) - params: 'passPharse' is null, empty or white space");
                    }
                    else if (!isNullOrWhiteSpecePassPharse && isNullOrWhiteSpeceSalt)
                    {
                        throw new Exception("CryptographySimpleExtension.Init(string passPharse, string salt) - params: 'salt' is null, empty or white space");
                    }
                    else
                    {
                        // The flag is cleared before the values are stored. Only ' ' characters
                        // are removed, so "my pass" becomes "mypass" while tabs stay.
                        this.isFirstInit = false;

                        var passPhraseStrBilder = new StringBuilder(passPharse);
                        passPhraseStrBilder.Replace(" ", "");

                        var saltStrBilder = new StringBuilder(salt);
                        saltStrBilder.Replace(" ", "");

                        this.passPhrase = passPhraseStrBilder.ToString();
                        this.saltValue = saltStrBilder.ToString();
                    }
                }
                else
                {
                    Console.Write("CryptographySimpleExtension already initialized.");
                }
            }
            else
            {
                Console.Write("CryptographySimpleExtension already initialized by default value.");
            }
        }

        private string PrivateEncrypt(string valueToEncrypt)
        {
            if (this.isFirstInit)
            {
                throw new Exception("CryptographySimpleExtension.Encrypt(string valueToEncrypt) - call Init(string passPharse, string salt) first: the default pass phrase and salt are in the code");
            }

            // The init vector must yield 16 ASCII bytes to match Rijndael's default 128-bit block.
            var initVectorBytes = Encoding.ASCII.GetBytes(this.initVector);
            var saltValueBytes = Encoding.ASCII.GetBytes(this.saltValue);
            var valueToEncryptBytes = Encoding.UTF8.GetBytes(valueToEncrypt);
            // PasswordDeriveBytes hashes the pass phrase and salt with the named hash over
            // passwordIterations rounds; asking for keySize / 8 = 32 bytes gives the 256-bit
            // Rijndael key.
            var passwordInfo = new PasswordDeriveBytes(this.passPhrase, saltValueBytes, this.hashAlgorithm, this.passwordIterations);
            var keyBytes = passwordInfo.GetBytes(this.keySize / 8);
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC };

            var encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
            var memoryStream = new MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

            cryptoStream.Write(valueToEncryptBytes, 0, valueToEncryptBytes.Length);
            // FlushFinalBlock writes the padded last block. With PKCS7 padding a 5-byte text
            // becomes 16 bytes of cipher text and a 16-byte text becomes 32.
            cryptoStream.FlushFinalBlock();

            var encryptBytes = memoryStream.ToArray();

            memoryStream.Close();
            cryptoStream.Close();

            return Convert.ToBase64String(encryptBytes);
        }

        private string PrivateDecrypt(string valueToDecrypt)
        {
            if (!this.isDefaultInit && this.isFirstInit)
            {
                this.isDefaultInit = true;
            }

            var initVectorBytes = Encoding.ASCII.GetBytes(this.initVector);
            var saltValueBytes = Encoding.ASCII.GetBytes(this.saltValue);
            // Input that is not valid Base64 throws FormatException here, as Decrypt catches
            // nothing.
            var valueToDecryptBytes = Convert.FromBase64String(valueToDecrypt);
            var password = new PasswordDeriveBytes(this.passPhrase, saltValueBytes, this.hashAlgorithm, this.passwordIterations);
            var keyBytes = password.GetBytes(this.keySize / 8);
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC };

            var decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
            var encryptedMemoryStream = new MemoryStream(valueToDecryptBytes);
            var cryptoStream = new CryptoStream(encryptedMemoryStream, decryptor, CryptoStreamMode.Read);
            // Padding makes the cipher text at least as long as the plain text, so a buffer of the
            // cipher text's length always fits the result.
            var plainTextBytes = new byte[valueToDecryptBytes.Length];

            var decryptedByteCount = 0;
            int readByteCount;

            // Read may return fewer bytes than asked, so the loop keeps reading until it returns
            // 0. decryptedByteCount then holds the real plain-text length, such as 5 out of a
            // 16-byte buffer.
            while ((readByteCount = cryptoStream.Read(plainTextBytes, decryptedByteCount, plainTextBytes.Length - decryptedByteCount)) > 0)
            {
                decryptedByteCount += readByteCount;
            }

            encryptedMemoryStream.Close();
            cryptoStream.Close();

            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }
    }
}
