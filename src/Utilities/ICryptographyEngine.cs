/*
 * Encrypts and decrypts strings, taking text in and giving text out.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface ICryptographyEngine
    {
        string Encrypt(string plainText);
        string Decrypt(string encryptedText);
    }
}
