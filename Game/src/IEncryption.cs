/// <summary>
/// Password-based string encryption; TryDecrypt signals failure through its bool result rather than
/// by throwing.
/// </summary>
public interface IEncryption
{
    string Encrypt(string plainText, string password);
    bool TryDecrypt(string cipherText, string password, out string plainText);
}
