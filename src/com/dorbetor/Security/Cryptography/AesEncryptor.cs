/*
 * Encrypts and decrypts streams with AES, using a key derived from a password by
 * Rfc2898DeriveBytes. Encrypt writes a header made of one salt-length byte, the random salt and
 * the random IV, followed by the ciphertext. Decrypt reads that header back in the same order to
 * rebuild the key and IV, so both sides must use the same password, key size, mode and padding.
 */
namespace com.dorbetor.Security.Cryptography
{
    using System;
    using System.IO;
    using System.Security.Cryptography;

    public class AesEncryptor
    {
        /// <summary>
        /// In bits; AES always uses a 128-bit block, which is why Decrypt reads a 16-byte IV.
        /// </summary>
        public const int BlockSize = 0x80;
        public const int PasswordRandomizeSaltSize = 0x10;

        public static void Encrypt(Stream inputStream, string password, Stream outputStream, KeySizes keySize = KeySizes.Key128, CipherMode mode = CipherMode.CBC, PaddingMode padding = PaddingMode.PKCS7)
        {
            int keyByteSize = ((int)keySize) / 8;
            using (AesManaged aes = new AesManaged())
            {
                aes.BlockSize = BlockSize;
                aes.KeySize = (int)keySize;
                aes.Mode = mode;
                aes.Padding = padding;
                // Generates a random 16-byte salt, which is copied out so it can be written into
                // the header.
                Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, PasswordRandomizeSaltSize);
                byte[] salt = new byte[deriveBytes.Salt.Length];
                Array.Copy(deriveBytes.Salt, salt, salt.Length);
                // Key length in bytes taken from the enum: Key128 gives 16 and Key256 gives 32.
                aes.Key = deriveBytes.GetBytes(keyByteSize);
                aes.GenerateIV();
                using (CryptoStream cryptoStream = new CryptoStream(outputStream, aes.CreateEncryptor(aes.Key, aes.IV), CryptoStreamMode.Write))
                {
                    // Header bytes go straight to outputStream, unencrypted, before the
                    // CryptoStream writes anything; disposing the CryptoStream then writes the
                    // final padded block.
                    outputStream.WriteByte((byte)salt.Length);
                    outputStream.Write(salt, 0, salt.Length);
                    outputStream.Write(aes.IV, 0, aes.IV.Length);
                    byte[] buffer = new byte[0x1000];
                    int count = 0;
                    while ((count = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        cryptoStream.Write(buffer, 0, count);
                    }
                }
            }
        }

        public static void Decrypt(Stream inputStream, string password, Stream outputStream, KeySizes keySize = KeySizes.Key128, CipherMode mode = CipherMode.CBC, PaddingMode padding = PaddingMode.PKCS7)
        {
            int ivSize = 0x10;
            int keyByteSize = ((int)keySize) / 8;
            using (AesManaged aes = new AesManaged())
            {
                aes.BlockSize = BlockSize;
                aes.KeySize = (int)keySize;
                aes.Mode = mode;
                aes.Padding = padding;
                // On an empty stream ReadByte returns -1, and allocating the salt array with that
                // length throws an OverflowException.
                int saltLength = inputStream.ReadByte();
                byte[] salt = new byte[saltLength];
                inputStream.Read(salt, 0, salt.Length);
                Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, salt);
                byte[] rgbIV = new byte[ivSize];
                inputStream.Read(rgbIV, 0, rgbIV.Length);
                aes.IV = rgbIV;
                aes.Key = deriveBytes.GetBytes(keyByteSize);
                using (CryptoStream cryptoStream = new CryptoStream(inputStream, aes.CreateDecryptor(aes.Key, aes.IV), CryptoStreamMode.Read))
                {
                    int count = 0;
                    byte[] buffer = new byte[0x1000];
                    while ((count = cryptoStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        outputStream.Write(buffer, 0, count);
                    }
                }
            }
        }

        /// <summary>
        /// Values are key sizes in bits: 128, 192 and 256.
        /// </summary>
        public enum KeySizes
        {
            Key128 = 0x80,
            Key192 = 0xc0,
            Key256 = 0x100
        }
    }
}
