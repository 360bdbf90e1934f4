/*
 * Encrypts a UTF-8 string with an RSA public key supplied as Base64 X.509 data, using PKCS#1 v1.5
 * padding, and returns the ciphertext in Base64.
 */
using System.Text;
using Android.Util;
using TordeVo.Interfaces;
using Java.Security;
using Java.Security.Spec;
using Javax.Crypto;

namespace TordeVo.Droid.Implementations
{
    public class RsaCrypto : IRsaCrypto
    {
        public string Encrypt(string key, string data)
        {
            var cipher = Cipher.GetInstance("RSA/None/PKCS1Padding");
            var keyFactory = KeyFactory.GetInstance("RSA");
            cipher.Init(CipherMode.EncryptMode, keyFactory.GeneratePublic(new X509EncodedKeySpec(Base64.Decode(key, Base64Flags.Default))));

            // With PKCS#1 padding, input must fit within the key size minus 11 bytes.
            var bytes = Encoding.UTF8.GetBytes(data);
            return Base64.EncodeToString(cipher.DoFinal(bytes), Base64Flags.Default);
        }
    }
}
