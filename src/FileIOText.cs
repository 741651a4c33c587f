using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace HMCS
{
    /// <summary>
    /// Text-file helpers; each file method opens and closes its own stream and reports open or read
    /// failures in a message box before returning its failure value.
    /// </summary>
    class FileIOText
    {
        /// <summary>
        /// Determine if a file has any control or non-ASCII characters.
        /// </summary>
        /// <param name="zFilespec">File pathname excluding extension.</param>
        /// <returns>TRUE if file is all ASCII; otherwise, FALSE if not all ASCII or file error.</returns>
        public Boolean IsFileASCII(String zFilespec)
        {
            Int32 i;
            Byte bData;
            FileStream sr;
            BinaryReader br;

            // Opening sits outside the main try so the finally below only runs once both the
            // stream and the reader exist.
            try
            {
                sr = System.IO.File.Open(zFilespec, FileMode.Open, FileAccess.Read, FileShare.Read);
                br = new BinaryReader(sr);
            }
            catch
            {
                MessageBox.Show(Properties.Resources.strmsgFileOpenFailure, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }

            try
            {
                // An empty file passes the loop untouched and counts as ASCII.
                for(i = 0; i < sr.Length; i++)
                {
                    bData = br.ReadByte();

                    if(!IsByteASCII(bData))
                        return false;
                }

                return true;
            }
            catch(IOException e)
            {
                MessageBox.Show(Properties.Resources.strmsgFileReadError + '\n' + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }
            finally
            {
                br.Close();
                sr.Close();
                sr.Dispose();
            }
        }

        /// <summary>
        /// Determine if a file has any control or non-ASCII characters.
        /// </summary>
        /// <param name="br">BinaryReader stream of file.</param>
        /// <returns>TRUE if file is all ASCII; otherwise, FALSE if not all ASCII or file error.</returns>
        public Boolean IsFileOpenBinaryASCII(BinaryReader br)
        {
            Int32 i;
            Byte bData;

            // Scans from the start regardless of the caller's position; on success the stream is
            // rewound to 0 again, but after a rejected byte it is left just past that byte.
            Int64 llLength = br.BaseStream.Length;

            br.BaseStream.Position = 0;

            try
            {
                for(i = 0; i < llLength; i++)
                {
                    bData = br.ReadByte();

                    if(!IsByteASCII(bData))
                        return false;
                }

                br.BaseStream.Position = 0;

                return true;
            }
            catch(IOException e)
            {
                MessageBox.Show(Properties.Resources.strmsgFileReadError + '\n' + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Returns TRUE if byte is an acceptable ASCII character; otherwise, FALSE if control or non-ASCII character(s).
        /// </summary>
        /// <param name="b">Character to be checked.</param>
        /// <returns>TRUE if character passes, FALSE if control or non-ASCII character(s).</returns>
        public Boolean IsByteASCII(Byte b)
        {
            // Allowed bytes are tab (9), LF (10), CR (13) and printable 32 through 126; everything
            // else, including 127 and all bytes above, is rejected.
            if(b < 9)
                return false;
            if(b == 11)   // VT.
                return false;
            if(b == 12)   // FF.
                return false;
            if(b > 13 && b < 32)
                return false;
            if(b > 126)
                return false;

            return true;
        }

        /// <summary>
        /// Determine length of the longest line of ASCII text in file. Characters CR LF, CR, LF denote an end of line. Lines <= maximum length are within boundaries.
        /// </summary>
        /// <param name="zFilespec">File pathname excluding extension.</param>
        /// <returns>Longest line of text to pad to, 0 if zero-length file or no maximum length line found.</returns>
        public Int32 GetLongestLineLength(String zFilespec)
        {
            Int32 i;
            Byte bData;
            Int32 iLength;
            Int32 iMaximum;
            FileStream sr;
            BinaryReader br;

            try
            {
                sr = System.IO.File.Open(zFilespec, FileMode.Open, FileAccess.Read, FileShare.Read);
                br = new BinaryReader(sr);
            }
            catch
            {
                MessageBox.Show(Properties.Resources.strmsgFileOpenError, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return 0;
            }

            try
            {
                iLength = 0;
                iMaximum = 0;

                for(i = 0; i < sr.Length; i++)
                {
                    bData = br.ReadByte();

                    // CR LF counts as two line ends; the second sees a zero length and cannot
                    // raise the maximum. Only text followed by CR or LF is measured, so characters
                    // after the last line break are not compared. Example: "ab\r\ncde\n" gives 3.
                    if(bData == '\r' || bData == '\n')        // CR or LF.
                    {
                        if(iLength > iMaximum)
                            iMaximum = iLength;

                        iLength = 0;
                    }
                    else
                        ++iLength;
                }

                return iMaximum;
            }
            catch(IOException e)
            {
                MessageBox.Show(Properties.Resources.strmsgFileReadError + '\n' + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return 0;
            }
            finally
            {
                br.Close();
                sr.Close();
                sr.Dispose();
            }
        }

        /// <summary>
        /// Reads text file looking for a key and returns its value as a Double.
        /// </summary>
        /// <param name="zFilespec">File pathname excluding extension.</param>
        /// <param name="zKey">File keyword to search for.</param>
        /// <param name="dValue">Saved value for key as a Double.</param>
        /// <returns>TRUE if key is found; otherwise, FALSE.</returns>
        public Boolean GetFileKeyDouble(String zFilespec, String zKey, ref Double dValue)
        {
            Boolean fResult;
            String zData = "0";

            fResult = GetFileKeyString(zFilespec, zKey, ref zData);

            // dValue is left unchanged unless the key is found and its value parses; a found key
            // with a non-numeric value returns false. Both parse steps use the current culture, so
            // the check and the conversion agree.
            if(fResult)
            {
                if(IsTokenNumericDouble(zData))
                    dValue = Convert.ToDouble(zData);
                else
                    return false;
            }

            return fResult;
        }

        /// <summary>
        /// Reads text file looking for a key and returns its value as an Int32.
        /// </summary>
        /// <param name="zFilespec">File pathname excluding extension.</param>
        /// <param name="zKey">File keyword to search for.</param>
        /// <param name="iValue">Saved value for key as an Int32.</param>
        /// <returns>TRUE if key is found; otherwise, FALSE.</returns>
        public Boolean GetFileKeyInt32(String zFilespec, String zKey, ref Int32 iValue)
        {
            Boolean fResult;
            String zData = "0";

            fResult = GetFileKeyString(zFilespec, zKey, ref zData);

            // The Int32 check guards Convert.ToInt32, which would throw on text that is not a
            // number or lies outside the Int32 range.
            if(fResult)
            {
                if(IsTokenNumericInt32(zData))
                    iValue = Convert.ToInt32(zData);
                else
                    return false;
            }

            return fResult;
        }

        /// <summary>
        /// Reads text file looking for a key and returns its value as a String.
        /// </summary>
        /// <param name="zFilespec">File pathname excluding extension.</param>
        /// <param name="zKey">File keyword to search for.</param>
        /// <param name="zValue">Saved value for key as a String.</param>
        /// <returns>TRUE if key is found; otherwise, FALSE.</returns>
        public Boolean GetFileKeyString(String zFilespec, String zKey, ref String zValue)
        {
            String zBuffer;
            String zToken;
            FileStream sr;
            StreamReader rr;

            try
            {
                sr = System.IO.File.Open(zFilespec, FileMode.Open, FileAccess.Read, FileShare.Read);
                rr = new StreamReader(sr);
            }
            catch
            {
                MessageBox.Show(Properties.Resources.strmsgFileOpenFailure, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }

            try
            {
                // Peek returns -1 at end of stream, ending the scan; the first matching line wins
                // and later duplicates are ignored.
                while(rr.Peek() >= 0)
                {
                    zBuffer = rr.ReadLine();

                    zToken = GetNextToken(zBuffer);
                    zToken = zToken.ToUpper();
                    zBuffer = TrimNextToken(zBuffer);

                    // Keys match without regard to case; only the first token after the key is
                    // returned, upper-cased, and anything after it on the line is dropped.
                    if(String.Compare(zToken, zKey, true) == 0)
                    {
                        zToken = GetNextToken(zBuffer);
                        zToken = zToken.ToUpper();
                        zValue = zToken;

                        return true;
                    }
                }

                return false;
            }
            catch(IOException e)
            {
                MessageBox.Show(Properties.Resources.strmsgFileReadError + '\n' + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }
            finally
            {
                rr.Close();
                sr.Close();
                sr.Dispose();
            }
        }

        /// <summary>
        /// Gets text from top line delimited by CR LF, CR, or LF.
        /// </summary>
        /// <param name="zString">String to extract top line from.</param>
        /// <returns>Top line of string text or empty string on error.</returns>
        public String GetTopLine(String zString)
        {
            Int32 i;

            if(zString.Length != 0)
            {
                i = zString.IndexOfAny(new char[2] { '\r', '\n' });

                if(i > -1)
                    return zString.Substring(0, i);
                else
                    return zString;
            }
            else
                return "";
        }

        /// <summary>
        /// Remove text from top line delimited by CR LF, CR, or LF.
        /// </summary>
        /// <param name="zString">String to trim top line from.</param>
        /// <returns>String with top line removed or empty string on error.</returns>
        public String TrimTopLine(String zString)
        {
            Int32 i;

            if(zString.Length != 0)
            {
                i = zString.IndexOfAny(new char[2] { '\r', '\n' });

                if(i > -1)
                {
                    // A CR directly followed by LF is taken as one line break, so the LF is not
                    // left at the start of the remainder.
                    if(zString[i] == '\r' && i + 1 < zString.Length && zString.Substring(i + 1, 1) == '\n'.ToString())
                        ++i;

                    return zString.Substring(i + 1);
                }
                else
                    return "";
            }
            else
                return "";
        }

        /// <summary>
        /// Extract next delimited token in text string.
        /// </summary>
        /// <param name="zString">String to extract token from.</param>
        /// <returns>Trimmed next token of text string of empty string on error.</returns>
        public String GetNextToken(String zString)
        {
            Int32 i;

            if(zString.Length != 0)
            {
                zString = zString.TrimStart();
                i = zString.IndexOfAny(new char[2] { '\t', ' ' });

                // The substring keeps the delimiter, which Trim then removes; with no tab or space
                // the whole string is the token.
                if(i > -1)
                    zString = zString.Substring(0, i + 1);

                return zString.Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// Remove next token from delimited text string.
        /// </summary>
        /// <param name="zString">String to remove token from.</param>
        /// <returns>Modified string of empty string on error.</returns>
        public String TrimNextToken(String zString)
        {
            Int32 i;

            if(zString.Length != 0)
            {
                zString = zString.TrimStart();
                i = zString.IndexOfAny(new char[2] { '\t', ' ' });

                // Without a delimiter the string held only one token, so nothing remains.
                if(i > -1)
                    zString = zString.Substring(i, zString.Length - i);
                else
                    zString = "";

                return zString.Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// Checks if text consists of signed or unsigned 32-bit integer numeric digits.
        /// </summary>
        /// <param name="zToken">String with possible numeric token.</param>
        /// <returns>TRUE if text string is numeric; otherwise, FALSE.</returns>
        public Boolean IsTokenNumericInt32(String zToken)
        {
            Int32 iResult;

            // Accepts an optional sign and surrounding white space; values outside the Int32 range
            // fail.
            return Int32.TryParse(zToken, out iResult);
        }

        /// <summary>
        /// Checks if text consists of signed or unsigned double-precision floating-point numeric digits.
        /// </summary>
        /// <param name="zToken">String with possible numeric token.</param>
        /// <returns>TRUE if text string is numeric; otherwise, FALSE.</returns>
        public Boolean IsTokenNumericDouble(String zToken)
        {
            Double dResult;

            return Double.TryParse(zToken, out dResult);
        }

        /// <summary>
        /// Gets 1024-character text string from binary file stopping at first CR LF sequence or non-ASCII character.
        /// </summary>
        /// <param name="br">BinaryReader stream of file.</param>
        /// <returns>Text string read from file or empty string on error.</returns>
        public String GetBinaryFileString(BinaryReader br)
        {
            Int32 i;
            Byte b;
            Byte[] buffer = new Byte[1024];

            // Byte 0 marks that nothing was stored, since IsByteASCII never accepts 0; the rest is
            // padded with spaces that Trim removes from the result.
            buffer[0] = 0;

            for(i = 1; i < 1024; i++)
                buffer[i] = 32;

            try
            {
                for(i = 0; br.PeekChar() != -1; )
                {
                    b = br.ReadByte();

                    if(b == 10)
                        break;
                    else if(b == 13)
                    {
                        // After CR, an LF that follows is swallowed too; any other byte, or the
                        // end of the stream, is left for the next read.
                        if(br.PeekChar() == 10)
                            br.ReadByte();

                        break;
                    }
                    else if(IsByteASCII(b))
                    {
                        buffer[i] = b;
                        ++i;

                        // At most 1024 characters are taken per call; the rest of a longer line
                        // stays in the stream for the next call.
                        if(i == 1024)
                            break;
                    }
                    else
                    {
                        // A rejected byte is left unread so the caller can inspect it.
                        br.BaseStream.Position -= 1;

                        break;
                    }
                }
            }
            finally 
            {
            }

            if(buffer[0] == 0)
                return "";
            else
                return Encoding.ASCII.GetString(buffer).Trim();
        }

        /// <summary>
        /// Skips trailing CR LF or CR or LF sequence.
        /// </summary>
        /// <param name="br">BinaryReader stream of file.</param>
        public void TrimBinaryFileCRLF(BinaryReader br)
        {
            try
            {
                while(br.PeekChar() != -1)
                {
                    Byte b = br.ReadByte();

                    // Stops at the first byte that is not CR or LF and leaves it unread; any run
                    // of line breaks, including blank lines, is skipped.
                    if(b != '\n' && b != '\r')
                    {
                        br.BaseStream.Position -= 1;

                        break;
                    }
                }
            }
            finally
            {
            }
        }
    }
}
