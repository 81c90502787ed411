/*
 * Checks a licence key and reads and writes per-user registry values. IsLicenseValid
 * base64-decodes the key and decrypts it with an RC2 key and IV. CreateRc2Provider recovers that
 * key and IV by RSA-decrypting a looked-up XML blob. IsLicenseValid then pulls a byte sequence out
 * of the plaintext and verifies it against a looked-up RSA signature, and any failure yields
 * false. Key material, signature, hash algorithm name, registry paths and XML attribute names all
 * come from MessageStrings.StringLookup by index. The registry helpers swallow errors, so a
 * missing subkey drops a write and makes a read give null or DateTime.MinValue.
 */
namespace LicenseVerification {
    using VELDATIX.Wizard;
    using System;
    using System.Xml;
    using System.Text;
    using Microsoft.Win32;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Resources;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;

    internal static class LicenseVerifier
    {
        /// <summary>
        /// Returns true only when the signature check passes. Bad base64, a null provider from
        /// CreateRc2Provider, bad padding, a too-short plaintext and verification errors all land
        /// in the catch and give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsLicenseValid(string licenseKey)
        {
            string publicKey = MessageStrings.StringLookup.GetString(0);
            string encryptedKey = MessageStrings.StringLookup.GetString(1834);
            string signature = MessageStrings.StringLookup.GetString(2182);
            bool isValid = false;
            try
            {
                byte[] keyBytes = Convert.FromBase64String(licenseKey);
                RC2CryptoServiceProvider rc2 = CreateRc2Provider(publicKey, encryptedKey);
                byte[] decrypted = Transform(keyBytes,
                    rc2.CreateDecryptor());
                // Drops 12 bytes and builds the hash from two equal halves. For a 52-byte
                // plaintext the hash is 40 bytes: bytes 4–23 fill hash[0..19] and bytes 28–47 fill
                // hash[20..39], skipping 0–3, 24–27 and 48–51. An odd length leaves the last hash
                // byte zero, and fewer than 12 bytes throws, which gives false.
                byte[] hash = new byte[decrypted.Length - 12];
                Array.Copy(decrypted, 4, hash, 0, hash.Length / 2);
                Array.Copy(decrypted, 8 + hash.Length / 2, hash, hash.Length / 2,
                    hash.Length / 2);
                byte[] signatureBytes = Convert.FromBase64String(signature);
                RSACryptoServiceProvider rsa =
                    new RSACryptoServiceProvider();
                rsa.FromXmlString(publicKey);
                // The signature is a fixed looked-up value rather than part of the key, so a key
                // is valid when its extracted bytes match the signed hash; the algorithm OID is
                // mapped from a looked-up name.
                isValid = rsa.VerifyHash(hash,
                    System.Security.Cryptography.CryptoConfig.MapNameToOID(
                    MessageStrings.StringLookup.GetString(2530)), signatureBytes);
            }
            catch
            {
                isValid = false;
            }
            return isValid;
        }
        /// <summary>
        /// Returns null when encryptedKey is empty. Only CryptographicException is absorbed here;
        /// bad base64 or XML throws on to IsLicenseValid, which catches everything.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static RC2CryptoServiceProvider CreateRc2Provider(string rsaKeyXml, string encryptedKey)
        {
            RC2CryptoServiceProvider rc2 = null;
            try
            {
                if (encryptedKey != string.Empty)
                {
                    rc2 = new RC2CryptoServiceProvider();
                    RSACryptoServiceProvider rsa =
                        new RSACryptoServiceProvider();
                    rsa.FromXmlString(rsaKeyXml);
                    byte[] encryptedBytes = Convert.FromBase64String(encryptedKey);
                    UnicodeEncoding encoding = new UnicodeEncoding();
                    // Passing false selects PKCS#1 v1.5 padding; the plaintext is read as UTF-16
                    // XML whose root attributes hold the base64 IV and key.
                    string keyXml = encoding.GetString(rsa.Decrypt(encryptedBytes, false));
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(keyXml);
                    rc2.IV = Convert.FromBase64String(
                        document.DocumentElement.GetAttribute(
                        MessageStrings.StringLookup.GetString(2542)));
                    rc2.Key = Convert.FromBase64String(
                        document.DocumentElement.GetAttribute(
                        MessageStrings.StringLookup.GetString(2550)));
                }
            }
            catch (CryptographicException)
            {
            }
            return rc2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] Transform(byte[] data, ICryptoTransform transform)
        {
            // Decrypts the whole buffer in one call, which also checks and strips the padding; a
            // wrong key or corrupt data normally fails that check with a CryptographicException.
            byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StoreRegistryValue(String name, object value)
        {
            String keyPath = MessageStrings.StringLookup.GetString(2560);
            try
            {
                // OpenSubKey returns null for a missing subkey, so SetValue then throws and the
                // catch silently drops the write; the subkey is never created.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath, true))
                {
                    key.SetValue(name, value);
                }
            }
            catch (Exception)
            {
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ReadRegistryValue(String name)
        {
            String keyPath = MessageStrings.StringLookup.GetString(2648);
            try
            {
                // Opened writable although only read. A missing subkey or value name gives null,
                // and access errors are swallowed to null.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath, true))
                {
                    return key?.GetValue(name);
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ReadRegistryDate(String name)
        {
            try
            {
                object value = ReadRegistryValue(name);
                // A null, non-string or unparseable value throws here and falls back to
                // DateTime.MinValue, so callers treat MinValue as "no date stored".
                return
                    DateTime.Parse((string) value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }
            return DateTime.MinValue;
        }
    }
}
