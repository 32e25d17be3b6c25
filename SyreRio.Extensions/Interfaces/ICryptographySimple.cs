namespace SyreRio.Extensions.Interfaces
{
    /// <summary>
    /// Interface ICryptographySimple
    /// </summary>
    public interface ICryptographySimple
    {
        /// <summary>
        /// Initializes the specified pass pharse.
        /// </summary>
        /// <param name="passPharse">The pass pharse.</param>
        /// <param name="salt">The salt.</param>
        void Init(string passPharse, string salt);

        /// <summary>
        /// Encrypts the specified value to encrypt.
        /// </summary>
        /// <param name="valueToEncrypt">The value to encrypt.</param>
        /// <returns>System.String.</returns>
        string Encrypt(string valueToEncrypt);

        /// <summary>
        /// Decrypts the specified value to decrypt.
        /// </summary>
        /// <param name="valueToDecrypt">The value to decrypt.</param>
        /// <returns>System.String.</returns>
        string Decrypt(string valueToDecrypt);
    }
}
