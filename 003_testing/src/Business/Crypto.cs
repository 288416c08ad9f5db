/*
 * Encrypts and decrypts strings with one symmetric cipher and passes the ciphertext around as
 * Base64 text. The cipher is either DES, RC2 or Rijndael picked from the enum, or any
 * SymmetricAlgorithm the caller passes in. On each call GetLegalKey turns the key string into key
 * bytes and also sets the instance's bytIV field. Encrypt or Decrypt then puts that Key and IV on
 * the shared algorithm object before building a transform, so concurrent calls on one instance
 * share that state. The optional URL encoding is applied before encrypting and undone after
 * decrypting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace testing.Business
{
  public class Crypto
  {
    public enum Providers
    {
        DES = 0,
        RC2 = 1,
        Rijndael = 2
    }

    /// <summary>
    /// Sized to the cipher's block by GetLegalKey. It stays null until the first call, and while
    /// null the whole _bytIV array is used as the IV.
    /// </summary>
    private byte[] bytIV = null;
    /// <summary>
    /// Fixed source that bytIV is copied from. Its 32 entries cover block sizes up to 256 bits.
    /// </summary>
    private byte[] _bytIV = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                    0x00 };

    private SymmetricAlgorithm _CryptoService;

    public Crypto(Providers NetSelected)
    {
      // An enum value with no case leaves _CryptoService null, so any later Encrypt or Decrypt
      // throws NullReferenceException.
      switch (NetSelected)
      {
        case Providers.DES:
            _CryptoService = new DESCryptoServiceProvider();
          break;
        case Providers.RC2:
            _CryptoService = new RC2CryptoServiceProvider();
          break;
        case Providers.Rijndael:
            _CryptoService = new RijndaelManaged();
          break;
      }
    }

    public Crypto(SymmetricAlgorithm ServiceProvider)
    {
        this._CryptoService = ServiceProvider;
    }

    /// <summary>
    /// Fits the key string to the first legal key size. A key longer than the maximum is cut, and a
    /// shorter one is padded with 'X' up to the maximum. For Rijndael (max 256 bits, 32 bytes),
    /// "secret" becomes "secret" plus 26 X's and a 40-character key keeps its first 32 characters.
    /// </summary>
    private byte[] GetLegalKey(string Key)
    {
      int intMaxKeySize;
      int intMaxKeySizeBytes;
      string sTemp;

      if (this._CryptoService.LegalKeySizes.Length > 0)
      {
        intMaxKeySize = this._CryptoService.LegalKeySizes[0].MaxSize;
        intMaxKeySizeBytes = intMaxKeySize / 8;

        if (Key.Length * 8 > intMaxKeySize)
        {
          sTemp = Key.Substring(0, intMaxKeySizeBytes);
        }
        else
        {
          int intMinKeySize = this._CryptoService.LegalKeySizes[0].MinSize;

          while (Key.Length * 8 > intMinKeySize)
          {
            intMinKeySize += this._CryptoService.LegalKeySizes[0].SkipSize;
          }

          sTemp = Key.PadRight(intMaxKeySizeBytes, 'X');
        }
      }
      else
      {
        sTemp = Key;
      }

      // The IV length is the block size in bytes, or the key length if that is shorter. For
      // Rijndael's 128-bit block and a 32-character key this gives 16 bytes; for DES, an
      // 8-character key against a 64-bit block gives 8.
      if (this._CryptoService.LegalBlockSizes.Length > 0)
      {
        int intMaxBlockSize = this._CryptoService.BlockSize;
        intMaxKeySizeBytes = intMaxBlockSize / 8;

        int intIVLength;

        if (sTemp.Length * 8 > intMaxBlockSize)
        {
          intIVLength = intMaxKeySizeBytes;
        }
        else
        {
          intIVLength = sTemp.Length;
        }

        this.bytIV = new byte[intIVLength];

        for (int intCounter = 0; intCounter < _bytIV.Length && intCounter < intIVLength; intCounter++)
        {
          this.bytIV[intCounter] = _bytIV[intCounter];
        }
      }

      // ASCII gives one byte per character, so the key byte count equals the fitted string length.
      // Any non-ASCII character becomes '?'.
      return ASCIIEncoding.ASCII.GetBytes(sTemp);
    }

    public string Encrypt(string Source, string Key, bool Encoded)
    {
        return Encrypt(Source, Key, System.Text.Encoding.ASCII, Encoded);
    }

    public string Encrypt(string Source, string Key, Encoding Encoding, bool Encoded)
    {
      byte[] bytIn;

      // for URL style encoding  
      if (Encoded)
      {
          // Decrypt reverses this only when it is called with the same Encoded flag.
          Source = HttpUtility.UrlEncode(Source);
      }

      // This is a reference comparison: only the ASCII and Unicode singletons match, and any other
      // encoding, such as UTF-8, falls back to ASCII.
      if (Encoding == ASCIIEncoding.ASCII)
      {
          bytIn = ASCIIEncoding.ASCII.GetBytes(Source);
      }
      else if (Encoding == UnicodeEncoding.Unicode)
      {
          bytIn = UnicodeEncoding.Unicode.GetBytes(Source);
      }
      else
      {
          bytIn = ASCIIEncoding.ASCII.GetBytes(Source);
      }

      MemoryStream ms = new MemoryStream();

      // The key must be set first, because GetLegalKey fills bytIV, which the IV selection below
      // reads.
      this._CryptoService.Key = GetLegalKey(Key);

      if (this.bytIV == null)
      {
          this._CryptoService.IV = this._bytIV;
      }
      else
      {
          this._CryptoService.IV = this.bytIV;
      }

      ICryptoTransform ct = this._CryptoService.CreateEncryptor();

      CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

      cs.Write(bytIn, 0, bytIn.Length);
      // Writes the padded last block. Without it the output would lack the final block and could
      // not be decrypted.
      cs.FlushFinalBlock();
      cs.Close();

      byte[] bytOut = ms.ToArray();
      ms.Close();

      string sOutput = System.Convert.ToBase64String(bytOut);
      return sOutput;
    }

    public string Decrypt(string Source, string Key, bool Encoded)
    {
        return Decrypt(Source, Key, System.Text.Encoding.ASCII, Encoded);
    }

    public string Decrypt(string Source, string Key, Encoding Encoding, bool Encoded)
    {
      // Source must be valid Base64, otherwise FormatException is thrown before any decryption.
      byte[] bytIn = System.Convert.FromBase64String(Source);

      MemoryStream ms = new MemoryStream(bytIn, 0, bytIn.Length);

      byte[] bytKey = GetLegalKey(Key);

      this._CryptoService.Key = bytKey;
      if (this.bytIV == null)
      {
          this._CryptoService.IV = this._bytIV;
      }
      else
      {
          this._CryptoService.IV = this.bytIV;
      }

      ICryptoTransform ct = this._CryptoService.CreateDecryptor();

      CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Read);

      string sOutput = "";

      try
      {
          StreamReader sr;

          // The default reader decodes as UTF-8, which reads ASCII bytes unchanged. Unicode input
          // is read as UTF-16 to match what Encrypt wrote.
          if (Encoding == ASCIIEncoding.ASCII)
          {
              sr = new StreamReader(cs);
          }
          else if (Encoding == UnicodeEncoding.Unicode)
          {
              sr = new StreamReader(cs, UnicodeEncoding.Unicode);
          }
          else
          {
              sr = new StreamReader(cs);
          }

          sOutput = sr.ReadToEnd();
          sr.Close();
          ms.Close();
          cs.Close();
      }
      catch (Exception)
      {
      }

      if (Encoded)
      {
          sOutput = HttpUtility.UrlDecode(sOutput);
      }

      return sOutput;
    }
  }

}
