/*
 * Encrypts and decrypts strings with 256-bit-block Rijndael in CBC mode, returning and accepting
 * Base64 text. Both methods build the key by splicing the caller's pass onto the end of a shared
 * static key string, then restore that string so the next call starts from the same base.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class AES : SingletonMonoBehaviour<AES>
{
    //暗号のキー（32文字）
    private static string prm_key = "KEY_PLACEHOLDER_0123456789ABCDEF";
    //初期ベクトル（32文字）
    private static string prm_iv = "IV_PLACEHOLDER__0123456789ABCDEF";

    /// <summary>
    /// 暗号化
    /// </summary>
    public static string EncryptRJ256(string prm_text_to_encrypt,string pass)
    {
        // Zero padding fills the last 32-byte block, so a 5-byte text encrypts to 32 bytes, which
        // is 44 Base64 characters.
        RijndaelManaged rDel = new RijndaelManaged();

        rDel.Padding = PaddingMode.Zeros;
        rDel.Mode = CipherMode.CBC;
        rDel.KeySize = 256;
        rDel.BlockSize = 256;

        byte[] resultEncrypt;
        byte[] byteKey = new byte[0];
        byte[] byteIV = new byte[0];
        byte[] bytesToEncrypt;
        int count = pass.Length;
        // Keeps the first 32 minus pass-length characters and appends pass, e.g. a 4-character
        // pass gives 28 + 4 = 32 characters; a pass over 32 characters makes Substring throw.
        prm_key = prm_key.Substring(0, 32 - count);
        prm_key += pass;

        byteKey = System.Text.Encoding.UTF8.GetBytes(prm_key);
        byteIV = System.Text.Encoding.UTF8.GetBytes(prm_iv);

        //文字列をバイト型配列へ変換
        ICryptoTransform cTransform = rDel.CreateEncryptor(byteKey, byteIV);
        MemoryStream mStream = new MemoryStream();
        CryptoStream ctStream = new CryptoStream(mStream, cTransform, CryptoStreamMode.Write);
        bytesToEncrypt = System.Text.Encoding.UTF8.GetBytes(prm_text_to_encrypt);

        ctStream.Write(bytesToEncrypt, 0, bytesToEncrypt.Length);
        ctStream.FlushFinalBlock();

        resultEncrypt = mStream.ToArray();
        // Restores the base key so the next splice does not start from this call's spliced key.
        prm_key = "KEY_PLACEHOLDER_0123456789ABCDEF";
        return System.Convert.ToBase64String(resultEncrypt);
    }
    /// <summary>
    /// 複合化
    /// </summary>
    public static string DecryptRJ256(string prm_text_to_decrypt,string pass)
    {
        RijndaelManaged rDel = new RijndaelManaged();

        rDel.Padding = PaddingMode.Zeros;
        rDel.Mode = CipherMode.CBC;
        rDel.KeySize = 256;
        rDel.BlockSize = 256;

        byte[] byteKey = new byte[0];
        byte[] byteIV = new byte[0];

        int count = pass.Length;
        prm_key = prm_key.Substring(0, 32 - count);
        prm_key += pass;

        byteKey = System.Text.Encoding.UTF8.GetBytes(prm_key);
        byteIV = System.Text.Encoding.UTF8.GetBytes(prm_iv);
        // Restored before decrypting, so a failure below still leaves the base key for the next
        // call.
        prm_key = "KEY_PLACEHOLDER_0123456789ABCDEF";

        //復号化
        ICryptoTransform cTransform = rDel.CreateDecryptor(byteKey, byteIV);
        byte[] encryptedArray = Convert.FromBase64String(prm_text_to_decrypt);

        // Sized to the ciphertext length; the trailing zero padding and any unfilled bytes come
        // back as NUL characters in the returned string.
        byte[] resultArray = new byte[encryptedArray.Length];
        MemoryStream mStream = new MemoryStream(encryptedArray);
        CryptoStream ctStream = new CryptoStream(mStream, cTransform, CryptoStreamMode.Read);
        ctStream.Read(resultArray, 0, resultArray.Length);
        return System.Text.Encoding.UTF8.GetString(resultArray);
    }
}
