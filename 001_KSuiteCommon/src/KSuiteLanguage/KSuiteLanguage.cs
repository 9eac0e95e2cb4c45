/*
 * Loads one language's message table from a binary file, unscrambling it when needed, and looks up
 * messages by group type and code. SetLanguage must be called first. It builds the file name from
 * a culture name, falls back to the first culture whose file exists, and keeps the bytes in a
 * MemoryStream. Language_GetMessageLng then reads a copy of that stream line by line: it finds the
 * [GROUP] line for the type and passes each following line to Language_ExtractMessage until one
 * holds the code. A static table of ten languages supplies the names for registration lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using System.Resources;

namespace KSuiteLanguage
{
    /// <summary>
    /// One row of the language table; the constructor assigns the five arguments to the fields in
    /// order. GetLanguageByDesc matches on DSC and returns SXT.
    /// </summary>
    public struct s_TRA
    {
        public int TDF;
        public string SXT;
        public string DBF;
        public string DSC;
        public string ITA;

        public s_TRA(int T, string S, string Db, string Ds, string I)
        {
            TDF = T;
            SXT = S;
            DBF = Db;
            DSC = Ds;
            ITA = I;
        }
    }
    
    public class KSuiteLanguage : IDisposable
    {
        /// <summary>
        /// Maps a culture name to the three-letter part of the language file name. MakeLangFileName
        /// indexes this map, so any culture not listed throws KeyNotFoundException. The fallback in
        /// SetLanguage tries the entries in the order the dictionary enumerates them.
        /// </summary>
        Dictionary<string, string> CsvName = new Dictionary<string, string> { { "it-IT", "ita" }, { "en-US", "eng" }, { "pt-BR", "por" }, { "de-DE", "deu" }, { "fr-FR", "fra" }, { "es-ES", "esp" }, { "zh-CHS", "chn" } };
        public const byte LG_NO_LANG_DB = 0xFE;
        public const byte LG_NO_LANG_SET = 0xFF;
        public const int LG_ITA = 0x00;
        public const int LG_ENU = 0x01;
        public const int LG_PTB = 0x02;
        public const int LG_DEU = 0x03;
        public const int LG_FRA = 0x04;
        public const int LG_ESN = 0x05;
        public const int LG_NLB = 0x06;
        public const int LG_FIN = 0x07;
        public const int LG_SVE = 0x08;
        public const int LG_NOR = 0x09;
        public const int LG_MAX_LANG = 0x20;
        public const int FL_NOTRANS = 0x0001;
        public const int FL_FOUND = 0x0010;
        public const int ST_NONE = -2;
        public const int ST_ALL = -1;
        public const int ST_CAPTION = 0;
        public const int ST_HINT = 1;
        public const int ST_ITEM = 2;
        public const int ST_STRING = 3;

        /// <summary>
        /// Ten entries with ids LG_ITA to LG_NOR in order; GetLanguagesForRegistration returns
        /// their DSC values in this same order.
        /// </summary>
        public static s_TRA[] Languages = new s_TRA[10] { new s_TRA(LG_ITA, "ITA", "STR_ITA", "Italiano", "Italiano"), new s_TRA(LG_ENU, "ENU", "STR_ENU", "English", "Inglese"), new s_TRA(LG_PTB, "PTB", "STR_PTB", "Português", "Portoghese"), new s_TRA(LG_DEU, "DEU", "STR_DEU", "Deutsch", "Tedesco"), new s_TRA(LG_FRA, "FRA", "STR_FRA", "Français", "Francese"), new s_TRA(LG_ESN, "ESN", "STR_ESN", "Español", "Spagnolo"), new s_TRA(LG_NLB, "NLB", "STR_NLB", "Nederlands", "Olandese"), new s_TRA(LG_FIN, "FIN", "STR_FIN", "Suomi", "Finlandese"), new s_TRA(LG_SVE, "SVE", "STR_SVE", "Svenska", "Svedese"), new s_TRA(LG_NOR, "NOR", "STR_NOR", "Norsk", "Norvegese") };

        /// <summary>
        /// Stays null until SetLanguage succeeds; while it is null, every lookup returns the
        /// placeholder code string.
        /// </summary>
        MemoryStream LangCsvFile = null;

        ~KSuiteLanguage()
        {
            Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Makes a second Dispose call do nothing.
        /// </summary>
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposed == false)
            {
                if (disposing)
                {
                    if (LangCsvFile != null)
                    {
                        LangCsvFile.Dispose();
                    }
                }
                disposed = true;
            }
        }

        public static List<string> GetLanguagesForRegistration()
        {
            return (from x in Languages
                    select x.DSC).ToList<string>();
        }

        public static string GetLanguageByDesc(string Desc)
        {
            // The match is exact and case-sensitive, and First throws InvalidOperationException
            // when no DSC matches.
            return Languages.First(x => x.DSC.Equals(Desc)).SXT;
        }

        private void MakeLangFileName(string LangIdx, ref string Name)
        {
            // For example, "en-US" gives N_eng.bin in BinDir.
            Name = Path.Combine(KSuiteGlobals.KSuiteStaticGlobals.BinDir, String.Format("N_{0}.bin", CsvName[LangIdx]));
        }

        /// <summary>
        /// LangIdx is passed by ref and is changed to the culture actually loaded when the fallback
        /// is used. If no culture has a file, filename is left at the last one tried and
        /// ReadAllBytes throws FileNotFoundException. The returned value is 0 on every path.
        /// </summary>
        public int SetLanguage(ref string LangIdx)
        {
            int i;
            int ret = 0;
            uint Key = 0xFADECAFE;
            string filename = string.Empty;

            MakeLangFileName(LangIdx, ref filename);
            if (!File.Exists(filename))
            {
                //Cera una lingua diversa nel caso passato non sia disponibile
                foreach (KeyValuePair<string, string> pair in CsvName)
                {
                    MakeLangFileName(pair.Key, ref filename);
                    if (File.Exists(filename))
                    {
                        LangIdx = pair.Key;
                        break;
                    }
                }
            }
            byte[] buffer = File.ReadAllBytes(filename);
            // When bytes 1 to 4 read "DESC" in ASCII, the file is used as it is; otherwise every
            // byte is unscrambled. A file shorter than five bytes throws here.
            if (!Encoding.ASCII.GetString(buffer, 1, 4).Equals("DESC"))
            {
                for (i = 0; i < buffer.Length; i++)
                {
                    // Each byte is XORed with the low byte of Key shifted right by i % 4 bits, so
                    // the shift repeats 0, 1, 2, 3; for example, i = 6 uses a shift of 2. XOR
                    // undoes itself, so the same loop scrambles and unscrambles.
                    buffer[i] = (byte)(buffer[i] ^ (Key >> (i % 4)));
                }
            }
            LangCsvFile = new MemoryStream(buffer);
            return ret;
        }

        /// <summary>
        /// The placeholder combines type and code; for example, Type 3 and Code 0x1A give
        /// "UM03:001A". The group header looks for "0x03".
        /// </summary>
        public string Language_GetMessageLng(UInt16 Code, UInt16 Type)
        {
            const char CSV_SEP0 = ';';
            string sType = String.Format("0x{0:X2}", Type);
            string Message = String.Format("UM{0:X2}:{1:X4}", Type, Code);
            string sLine;

            if (LangCsvFile == null) return Message;
            // Reads from a copy, so the stored stream's position never moves and every call
            // searches from the start. Encoding.Default is used unless a byte-order mark says
            // otherwise.
            MemoryStream LangCsvFileCopy = new MemoryStream(LangCsvFile.ToArray());
            StreamReader GLanguageFile = new StreamReader(LangCsvFileCopy, Encoding.Default, true);
            while (!GLanguageFile.EndOfStream)
            {
                sLine = GLanguageFile.ReadLine();
                if (!String.IsNullOrEmpty(sLine))
                {
                    // Each non-empty line must contain at least one ';', or indexing field 1
                    // throws.
                    string TagGroup = sLine.Split(CSV_SEP0)[0];
                    string TypeGroup = sLine.Split(CSV_SEP0)[1];
                    if (TagGroup.Equals("[GROUP]") && TypeGroup.Equals(sType))
                    {
                        // sType is reused to hold the code key, for example "0x001A", which is
                        // compared with the second field of each [SUB] line.
                        sType = String.Format("0x{0:X4}", Code);

                        while (!GLanguageFile.EndOfStream)
                        {
                            string str = String.Empty;
                            string sNext = GLanguageFile.ReadLine();
                            // The group ends at the next group line, so a code missing from it
                            // gives the placeholder.
                            if (sNext.StartsWith("[GROUP]")) break;
                            // A line that is not [SUB], or whose key differs, leaves str empty and
                            // the search moves on.
                            Language_ExtractMessage(sNext, sType, ref str);
                            // A matching entry whose text is empty counts as not found, so the
                            // search goes on.
                            if (!string.IsNullOrEmpty(str))
                            {
                                GLanguageFile.Close();
                                return str;
                            }
                        }
                    }
                }
            }
            GLanguageFile.Close();
            return Message;
        }

        /// <summary>
        /// The record needs at least three ';'-separated fields. Only [SUB] lines whose second
        /// field equals sType match. In the text, "\w" and "\W" become line breaks and "\n" and
        /// "\N" become spaces, and true is returned.
        /// </summary>
        private bool Language_ExtractMessage(string NextRecord, string sType, ref string Message)
        {
            const char CSV_SEP0 = ';';

            if (!string.IsNullOrEmpty(NextRecord))
            {
                string TagSub = NextRecord.Split(CSV_SEP0)[0];
                string TypeSub = NextRecord.Split(CSV_SEP0)[1];
                string MessageSub = NextRecord.Split(CSV_SEP0)[2];
                if (!TagSub.Equals("[SUB]"))
                {
                    return(false);
                }
                if (TypeSub.Equals(sType))
                {
                    Message = MessageSub.Replace("\\w", Environment.NewLine).Replace("\\n", " ").Replace("\\W", Environment.NewLine).Replace("\\N", " ");
                    return(true);
                }
            }
            return(false);
        }
    }
}
