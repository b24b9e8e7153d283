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

        string stringDecrypted = prm_text_to_encrypt;

        RijndaelManaged rDel = new RijndaelManaged();

        rDel.Padding = PaddingMode.Zeros;
        rDel.Mode = CipherMode.CBC;
        rDel.KeySize = 256;
        rDel.BlockSize = 256;

        byte[] resultEncrypt;
        byte[] byteKey = new byte[0];
        byte[] byteIV = new byte[0];
        byte[] bytestringDecrypted;
        int count = pass.Length;
        prm_key = prm_key.Substring(0, 32 - count);
        prm_key += pass;

        byteKey = System.Text.Encoding.UTF8.GetBytes(prm_key);
        byteIV = System.Text.Encoding.UTF8.GetBytes(prm_iv);

        //文字列をバイト型配列へ変換
        ICryptoTransform cTransform = rDel.CreateEncryptor(byteKey, byteIV);
        MemoryStream mStream = new MemoryStream();
        CryptoStream ctStream = new CryptoStream(mStream, cTransform, CryptoStreamMode.Write);
        bytestringDecrypted = System.Text.Encoding.UTF8.GetBytes(stringDecrypted);

        ctStream.Write(bytestringDecrypted, 0, bytestringDecrypted.Length);
        ctStream.FlushFinalBlock();

        resultEncrypt = mStream.ToArray();
        prm_key = "KEY_PLACEHOLDER_0123456789ABCDEF";
        return System.Convert.ToBase64String(resultEncrypt);
    }
    /// <summary>
    /// 複合化
    /// </summary>
    public static string DecryptRJ256(string prm_text_to_decrypt,string pass)
    {
        string sToEncrypt = prm_text_to_decrypt;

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
        prm_key = "KEY_PLACEHOLDER_0123456789ABCDEF";

        //復号化
        ICryptoTransform cTransform = rDel.CreateDecryptor(byteKey, byteIV);
        byte[] toEncryptArray = Convert.FromBase64String(sToEncrypt);

        byte[] resultArray = new byte[toEncryptArray.Length];
        MemoryStream mStream = new MemoryStream(toEncryptArray);
        CryptoStream ctStream = new CryptoStream(mStream, cTransform, CryptoStreamMode.Read);
        ctStream.Read(resultArray, 0, resultArray.Length);
        return System.Text.Encoding.UTF8.GetString(resultArray);
    }
}
