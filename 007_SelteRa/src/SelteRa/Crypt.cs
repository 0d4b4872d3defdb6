/*
 * Decrypts Base64 text that was encrypted with AES-256 in CBC mode with PKCS7 padding, using a
 * fixed IV and a key derived once in the constructor from a built-in string. The constructor
 * hashes that string's UTF-8 bytes with SHA-512 and keeps the first 32 bytes as the key. Decrypt
 * reuses the configured AES object for every call, and Dispose or the finalizer clears both
 * algorithm objects.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SelteRa
{
    /// <summary>
    /// 暗号化操作を司る
    /// </summary>
    public class Crypt : IDisposable
    {
        #region constants...
        private const string CRYPT_KEY = @"<CRYPT_KEY_PLACEHOLDER>";
        //iv は16byte
        private static readonly byte[] _iv = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        #endregion

        #region constructors & destructors...
        public Crypt()
        {
            _sha512 = new SHA512CryptoServiceProvider();
            var keyBytes = Encoding.UTF8.GetBytes(CRYPT_KEY);
            //sha512 でhashをとる
            var hashed = _sha512.ComputeHash(keyBytes);
            //aesは256bitまで対応なので、32byteの配列にする
            var keyForAes = hashed.Take(32).ToArray();

            //AESを使って暗号化＆複合化を行う
            _aes = new AesCryptoServiceProvider()
            {
                BlockSize = 128,
                KeySize = 256,
                IV = _iv,
                Padding = PaddingMode.PKCS7,
                Mode = CipherMode.CBC,
                Key = keyForAes
            };
        }

        ~Crypt()
        {
            Dispose();
        }
        #endregion

        #region public methods...
        /// <summary>
        /// 暗号を解読します
        /// </summary>
        /// <param name="cryptString">解読対象のbase64暗号化された文字列</param>
        /// <returns>解読された文字列</returns>
        public string Decrypt(string cryptString)
        {
            // Null or empty input returns null, the same value as a failed decryption, so callers
            // cannot tell the two apart.
            if (cryptString == null || cryptString.Length == 0) return null;

            try
            {
                var cryptBytes = Convert.FromBase64String(cryptString);
                string value;
                using (var ct = _aes.CreateDecryptor())
                {
                    // TransformFinalBlock processes the whole buffer in one call and strips the
                    // PKCS7 padding; a wrong key or corrupt data makes it throw, and the catch
                    // turns that into null, as it does for text that is not valid Base64.
                    var decBytes = ct.TransformFinalBlock(cryptBytes, 0, cryptBytes.Length);
                    value = Encoding.UTF8.GetString(decBytes);
                }
                return value;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Dispose()
        {
            if (_sha512 != null) _sha512.Clear();
            if (_aes != null) _aes.Clear();
        }
        #endregion

        #region private methods, member variables...
        private SHA512CryptoServiceProvider _sha512;
        private AesCryptoServiceProvider _aes;
        #endregion
    }

}
