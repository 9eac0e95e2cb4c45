/*
 * Reads and writes application settings in a SQLite database through the query helpers inherited
 * from BelriVik. The settings are the current language, seven unit flags, the window size, and the
 * last vehicle and protocol selections. Most methods open the system database path, run one query,
 * read the rows and close again. ReadNationsOrRegionsFromDB and the methods ending in Old never
 * open anything; they return empty or false unless a connection is already open. The two
 * SetLastSelection methods first call their matching Get to choose between UPDATE and INSERT. Text
 * values placed inside SQL strings pass through EscapeSqlValue, while the window size and country
 * go in as SQLiteParameter values.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;
using BelriVik;

namespace KSuiteDatabase
{
    /// <summary>
    /// The reading methods share one pattern of base-class calls: queryExecuteReader runs the
    /// SELECT, queryEmpty tests for rows, queryNextRow advances, and queryGetString reads a named
    /// column of the current row. These calls must happen in that order between Open and Close.
    /// </summary>
    public class KsuiteDatabase : BelriVik.BelriVik
    {
        /// <summary>
        /// Works on the LANGUAGES table of whatever database is already open. COUNT returns one row
        /// with the number of rows flagged current, so any count above zero gives true.
        /// </summary>
        public bool HasCurrentLanguageOld()
        {
            string Select = "SELECT COUNT(ID) FROM LANGUAGES WHERE CURRENT = 'True';";

            if (!isDBOpen())
                return false;

            return (queryExecuteScalar(Select) > 0);
        }

        /// <summary>
        /// When several rows are flagged current, the loop keeps overwriting lang, so the ID from
        /// the last row returned wins. With no row or no open connection the result stays empty.
        /// </summary>
        public string GetCurrentLanguageIdOld()
        {
            string lang = string.Empty;

            string Query = "SELECT ID FROM LANGUAGES WHERE CURRENT = 'True';";

            if (!isDBOpen())
                return lang;

            queryExecuteReader(Query);

            if (!queryEmpty())
            {
                while (queryNextRow())
                    lang = queryGetString("ID");
            }

            return lang;
        }

        public bool SetCurrentLanguageOld(string LangId)
        {
            bool Result = false;

            // The CASE sets every row in one statement. For example, with LangId "B" and rows A, B
            // and C, row B becomes 'True' and rows A and C become 'False'. An ID that matches no
            // row leaves all rows 'False'.
            string Query = string.Format("UPDATE LANGUAGES SET CURRENT = (CASE WHEN ID = '{0}' THEN 'True' ELSE 'False' END);", EscapeSqlValue(LangId));

            // The statement text is built before the open check but is only run against an open
            // connection.
            if (!isDBOpen())
                return Result;

            Result = executeStatement(Query);

            return Result;
        }

        /// <summary>
        /// Checks if a language bit is set in the SYSTEM database or not
        /// </summary>
        /// <returns>true if language has been set in the database; false otherwise</returns>
        public bool HasCurrentLanguage()
        {
            bool Result = false;
            string Query = "SELECT LANGUAGE FROM SETTINGS;";

            // Unlike the Old methods, this reads the SETTINGS table of the system database and
            // closes it before returning.
            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);

            if (isDBOpen())
            {
                queryExecuteReader(Query);

                if (!queryEmpty())
                {
                    while (queryNextRow())
                    {
                        string lang = queryGetString("LANGUAGE");
                        // Result is never set back to false, so one row with a non-empty LANGUAGE
                        // is enough for true.
                        if (lang != null && !lang.Equals(""))
                            Result = true;
                    }
                }

                // Close is called only on the open path, so a failed Open skips straight to the
                // false result.
                Close();
            }
            return Result;
        }

        /// <summary>
        /// Returns the identifier of the language bit that was written in the SYSTEM database
        /// </summary>
        /// <returns>the identifier of the language bit that was written in the SYSTEM database; empty string otherwise</returns>
        public string GetCurrentLanguageId()
        {
            // Starts empty and returns empty when the database cannot be opened or SETTINGS has no
            // rows.
            string lang = string.Empty;
            string Query = "SELECT LANGUAGE FROM SETTINGS;";

            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);

            if (isDBOpen())
            {
                queryExecuteReader(Query);

                if (!queryEmpty())
                {
                    while (queryNextRow())
                        lang = queryGetString("LANGUAGE");
                }

                Close();
            }
            return lang;
        }

        /// <summary>
        /// Writes the new current language in the SYSTEM database
        /// </summary>
        /// <param name="LangId">the identifier of the language bit to be written</param>
        /// <returns>TRUE if the language has been set correctly, FALSE otherwise</returns>
        public bool SetCurrentLanguage(string LangId)
        {
            bool Result = false;

            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);

            if (isDBOpen())
            {
                // SETTINGS is treated as a single-row table: with one or more rows every row is
                // updated, and with none a first row is inserted. Without this count, the UPDATE
                // on an empty table would change nothing and the language would never be stored.
                int rows = queryExecuteScalar("SELECT COUNT(*) FROM SETTINGS;");
                string Query = rows > 0 ? string.Format("UPDATE SETTINGS SET LANGUAGE = '{0}';", EscapeSqlValue(LangId)) : string.Format("INSERT INTO SETTINGS(LANGUAGE) VALUES ('{0}');", EscapeSqlValue(LangId));
                Result = executeStatement(Query);
                Close();
            }
            return Result;
        }

        public bool HasCurrentUnitsOfMeasure()
        {
            bool Result = false;
            string Query = "SELECT CM3, CUI, KW, PS, HP, NM, FTLB FROM SETTINGS;";

            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);

            if (isDBOpen())
            {
                queryExecuteReader(Query);

                if (!queryEmpty())
                {
                    while (queryNextRow())
                    {
                        string cm3 = queryGetString("CM3");
                        string cui = queryGetString("CUI");
                        string kw = queryGetString("KW");
                        string ps = queryGetString("PS");
                        string hp = queryGetString("HP");
                        string nm = queryGetString("NM");
                        string ftlb = queryGetString("FTLB");

                        // Any non-empty value counts, including "NO", so this reports whether the
                        // unit columns were ever written, not whether any unit is enabled.
                        if (!string.IsNullOrEmpty(cm3) || !string.IsNullOrEmpty(cui) || !string.IsNullOrEmpty(kw) ||
                            !string.IsNullOrEmpty(ps) || !string.IsNullOrEmpty(hp) || !string.IsNullOrEmpty(nm) ||
                            !string.IsNullOrEmpty(ftlb))
                        {
                            Result = true;
                        }
                    }
                }

                Close();
            }
            return Result;
        }

        /// <summary>
        /// Returns the measures units set in the SYSTEM database
        /// </summary>
        /// <returns>the measures units set in the SYSTEM database, all units unset otherwise</returns>
        public KSuiteGlobals.KSuiteStaticGlobals.UnitsOfMeasure GetCurrentUnitsOfMeasure()
        {
            // A fresh UnitsOfMeasure is returned as-is when the database cannot be opened or has
            // no rows.
            KSuiteGlobals.KSuiteStaticGlobals.UnitsOfMeasure Result = new KSuiteGlobals.KSuiteStaticGlobals.UnitsOfMeasure();
            string Query = "SELECT CM3, CUI, KW, PS, HP, NM, FTLB FROM SETTINGS;";

            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);

            if (isDBOpen())
            {
                queryExecuteReader(Query);

                if (!queryEmpty())
                {
                    while (queryNextRow())
                    {
                        // Only the exact string "SI" maps to true. "NO", null, "si" and any other
                        // text map to false. Over several rows, the last row's values are kept.
                        Result.cm3 = "SI".Equals(queryGetString("CM3")) ? true : false;
                        Result.cui = "SI".Equals(queryGetString("CUI")) ? true : false;
                        Result.kw = "SI".Equals(queryGetString("KW")) ? true : false;
                        Result.ps = "SI".Equals(queryGetString("PS")) ? true : false;
                        Result.hp = "SI".Equals(queryGetString("HP")) ? true : false;
                        Result.nm = "SI".Equals(queryGetString("NM")) ? true : false;
                        Result.ftlb = "SI".Equals(queryGetString("FTLB")) ? true : false;
                    }
                }

                Close();
            }
            return Result;
        }

        public bool SetCurrentUnitsOfMeasure(KSuiteGlobals.KSuiteStaticGlobals.UnitsOfMeasure units)
        {
            bool Result = false;

            // Each flag is written as "SI" or "NO", the two strings GetCurrentUnitsOfMeasure tests
            // for. The statement is an UPDATE with no WHERE, so it changes all rows and adds
            // nothing when SETTINGS is empty.
            string Query = string.Format("UPDATE SETTINGS SET CM3 = '{0}', CUI = '{1}', KW = '{2}', PS = '{3}', HP = '{4}', NM = '{5}', FTLB = '{6}';",
                units.cm3 ? "SI" : "NO", units.cui ? "SI" : "NO", units.kw ? "SI" : "NO", units.ps ? "SI" : "NO", units.hp ? "SI" : "NO", units.nm ? "SI" : "NO", units.ftlb ? "SI" : "NO");

            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);

            if (isDBOpen())
            {
                Result = executeStatement(Query);
                Close();
            }
            return Result;
        }


        /// <summary>
        /// Returns true only when SETTINGS has at least one row and every row's WINDOWSIZE is
        /// non-blank and parses as a WindowSizeManager.Size name.
        /// </summary>
        public bool HasCurrentWindowSize()
        {
            string Query = "SELECT WINDOWSIZE FROM SETTINGS;";
            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);
            if (true == isDBOpen())
            {
                try
                {
                    // A database whose SETTINGS table lacks the WINDOWSIZE column makes this
                    // SELECT throw SQLiteException. The catch then adds the column and runs the
                    // query again.
                    queryExecuteReader(Query);
                }
                catch (SQLiteException)
                {
                    // SQLite accepts a column with no declared type. The new column starts NULL in
                    // existing rows, so the retried query reads blank values and this method
                    // returns false.
                    executeStatement("ALTER TABLE SETTINGS ADD COLUMN WINDOWSIZE;");
                    // This retry is outside any try, so a second SQLiteException propagates to the
                    // caller with the connection still open.
                    queryExecuteReader(Query);
                }
                if (true != queryEmpty())
                {
                    while (true == queryNextRow())
                    {
                        string size = queryGetString("WINDOWSIZE");

                        // Close runs before each early return so the connection does not stay
                        // open.
                        if (true == String.IsNullOrWhiteSpace(size))
                        {
                            Close();
                            return false;
                        }
                        try
                        {
                            // Enum.Parse throws ArgumentException for a name that is not a member
                            // of the enum. It also accepts a numeric string, so a value such as
                            // "7" passes this check.
                            Enum.Parse(typeof(KSuiteCommon.WindowSizeManager.Size), size);
                        }
                        catch (ArgumentException)
                        {
                            Close();
                            return false;
                        }
                    }
                }
                else
                {
                    Close();
                    return false;
                }
                Close();
                return true;
            }
            return false;
        }
        public KSuiteCommon.WindowSizeManager.Size GetCurrentWindowSize()
        {
            string Query = "SELECT WINDOWSIZE FROM SETTINGS;";

            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);
            // Large is the fallback whenever the database cannot be opened, SETTINGS is empty, or
            // a value is blank or cannot be parsed.
            KSuiteCommon.WindowSizeManager.Size current_size = KSuiteCommon.WindowSizeManager.Size.Large;

            if (true == isDBOpen())
            {
                try
                {
                    queryExecuteReader(Query);
                }
                catch (SQLiteException)
                {
                    executeStatement("ALTER TABLE SETTINGS ADD COLUMN WINDOWSIZE;");
                    queryExecuteReader(Query);
                }
                if (true != queryEmpty())
                {
                    while (true == queryNextRow())
                    {
                        string size = queryGetString("WINDOWSIZE");

                        // A blank or bad row stops the loop and returns the value found so far.
                        // For example, a first row that parses followed by a blank second row
                        // returns the first row's size.
                        if (true == String.IsNullOrWhiteSpace(size))
                        {
                            Close();
                            return current_size;
                        }
                        try
                        {
                            // With several valid rows, the last one read wins.
                            current_size = (KSuiteCommon.WindowSizeManager.Size)Enum.Parse(typeof(KSuiteCommon.WindowSizeManager.Size), size);
                        }
                        catch (ArgumentException)
                        {
                            Close();
                            return current_size;
                        }
                    }
                }
                Close();
            }
            return current_size;
        }
        public bool SetCurrentWindowSize(KSuiteCommon.WindowSizeManager.Size i_size)
        {
            // The size is bound as a parameter rather than formatted into the text. Like the units
            // update, this UPDATE has no WHERE clause and inserts no row when SETTINGS is empty.
            string Query = "UPDATE SETTINGS SET WINDOWSIZE = @WindowSize;";

            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);

            bool Result = false;
            if (true == isDBOpen())
            {
                // ToString stores the enum member's name, which is the form Enum.Parse reads back
                // in the two methods above.
                Result = executeStatement(Query, new SQLiteParameter("@WindowSize", i_size.ToString()));
                Close();
            }
            return Result;
        }

        /// <summary>
        /// An empty or null argument lists the distinct countries of CRM_AREA. A country name lists
        /// that country's distinct states. This method never calls Open, so it returns an empty
        /// list unless the caller has already opened the database that holds CRM_AREA.
        /// </summary>
        public List<string> ReadNationsOrRegionsFromDB(string SelectedNations)
        {
            List<string> Result = new List<string>();

            string Select = "SELECT DISTINCT {0} FROM CRM_AREA";
            string Column = "COUNTRY";
            if (!string.IsNullOrEmpty(SelectedNations))
            {
                // Example: with "X" the text becomes SELECT DISTINCT STATE FROM CRM_AREA WHERE
                // COUNTRY = @Country; with "" it becomes SELECT DISTINCT COUNTRY FROM CRM_AREA.
                Select += " WHERE COUNTRY = @Country;";
                Column = "STATE";
            }

            // The country is passed as a parameter, so only Column is formatted into the text.
            Select = string.Format(Select, Column);

            if (isDBOpen())
            {
                // The @Country parameter is supplied in both cases, even when the statement has no
                // WHERE clause to use it.
                queryExecuteReader(Select, new SQLiteParameter("@Country", SelectedNations));

                if (!queryEmpty())
                {
                    // Column is the same name that was formatted into the SELECT, so the reader
                    // always asks for the column it selected.
                    while (queryNextRow())
                        Result.Add(queryGetString(Column));
                }
            }
            return Result;
        }

        public Dictionary<string, string> GetLastSelectionProtocol(string Strumento, string Group)
        {
            Dictionary<string, string> Result = new Dictionary<string, string>();

            string Query = "SELECT * FROM SELECTION_PROTOCOLS WHERE {0} = '{1}' AND {2} = '{3}';";
            // The column names come from BelriVik constants and are inserted unquoted. The two
            // values are escaped and placed inside single quotes.
            Query = string.Format(Query, BelriVik.BelriVik.SELECTION_PROTOCOLS.TIPO_STRUMENTO, EscapeSqlValue(Strumento), BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_GROUP, EscapeSqlValue(Group));

            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);

            if (isDBOpen())
            {
                queryExecuteReader(Query);

                if (!queryEmpty())
                {
                    while (queryNextRow())
                    {
                        // Dictionary.Add throws ArgumentException on a repeated key, so a second
                        // row matching the same pair would throw here. The result therefore holds
                        // the fields of at most one row, or nothing when no row matches.
                        Result.Add(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_GROUP, queryGetString(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_GROUP));
                        Result.Add(BelriVik.BelriVik.SELECTION_PROTOCOLS.TIPO_VEICOLO, queryGetString(BelriVik.BelriVik.SELECTION_PROTOCOLS.TIPO_VEICOLO));
                        Result.Add(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_MARCA, queryGetString(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_MARCA));
                        Result.Add(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_BRAND, queryGetString(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_BRAND));
                        Result.Add(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_VERS, queryGetString(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_VERS));
                        Result.Add(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_TYPE, queryGetString(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_TYPE));
                        Result.Add(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_PRT, queryGetString(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_PRT));
                    }
                }

                Close();
            }
            return Result;
        }

        public Dictionary<string, string> GetLastSelectionVehicle(string Strumento, int VehicleType)
        {
            Dictionary<string, string> Result = new Dictionary<string, string>();

            string Query = "SELECT * FROM SELECTION_VEHICLES WHERE {0} = '{1}' AND {2} = {3};";
            // VehicleType is an int and is formatted without quotes, so it is compared as a
            // number.
            Query = string.Format(Query, BelriVik.BelriVik.SELECTION_VEHICLES.TIPO_STRUMENTO, EscapeSqlValue(Strumento), BelriVik.BelriVik.SELECTION_VEHICLES.TIPO_VEICOLO, VehicleType);

            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);

            if (isDBOpen())
            {
                queryExecuteReader(Query);

                if (!queryEmpty())
                {
                    while (queryNextRow())
                    {
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MARCA, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MARCA));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_GENERATION, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_GENERATION));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_CODE, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_CODE));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_TYPE, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_TYPE));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FUEL, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FUEL));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ANNO, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ANNO));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_VERSION, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_VERSION));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_EU, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_EU));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_US, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_US));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MANUF, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MANUF));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MODEL, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MODEL));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_CODE, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_CODE));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CM3, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CM3));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CUI, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CUI));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_KW, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_KW));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_PS, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_PS));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_HP, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_HP));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_NM, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_NM));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FTLB, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FTLB));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_BRAND, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_BRAND));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_VERS, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_VERS));
                        Result.Add(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_TYPE, queryGetString(BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_TYPE));
                        // The group and protocol entries use the SELECTION_PROTOCOLS names as
                        // keys. These are the same keys SetLastSelectionVehicle reads from
                        // CurrentSelection.
                        Result.Add(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_GROUP, queryGetString(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_GROUP));
                        Result.Add(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_PRT, queryGetString(BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_PRT));
                    }
                }

                Close();
            }
            return Result;
        }

        public void SetLastSelectionProtocols(string Strumento, string Group, Dictionary<string, string> CurrentSelection)
        {
            string Query = "";

            // GetLastSelectionProtocol opens and closes the system database itself. A non-empty
            // result means a row for this pair already exists, so it is updated; otherwise a new
            // row is inserted.
            if (GetLastSelectionProtocol(Strumento, Group).Count > 0)
            {
                // Placeholders {0} and {1} hold the key pair and appear only in the WHERE clause.
                // The six updated fields use {2} to {7}. The CurrentSelection indexer throws
                // KeyNotFoundException if any of those six keys is missing.
                Query = string.Format("UPDATE " + BelriVik.BelriVik.SELECTION_PROTOCOLS.T_NAME + " SET " +
                        BelriVik.BelriVik.SELECTION_PROTOCOLS.TIPO_VEICOLO + " = '{2}', " +
                        BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_MARCA + " = '{3}', " +
                        BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_BRAND + " = '{4}', " +
                        BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_VERS + " = '{5}', " +
                        BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_TYPE + " = '{6}', " +
                        BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_PRT + " = '{7}' " + 
                        "WHERE " + SELECTION_PROTOCOLS.TIPO_STRUMENTO + " = '{0}' AND " +
                                   SELECTION_PROTOCOLS.LAST_GROUP + " = '{1}';",
                        EscapeSqlValue(Strumento),
                        EscapeSqlValue(Group),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.TIPO_VEICOLO]),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.LAST_MARCA]),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.LAST_ECU_BRAND]),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.LAST_ECU_VERS]),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.LAST_ECU_TYPE]),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.LAST_PRT])
                    );
            }
            else
            {
                // The column list and the VALUES list must stay in the same order: strumento,
                // group, then the six fields in the order of the UPDATE branch.
                Query = string.Format("INSERT INTO " + BelriVik.BelriVik.SELECTION_PROTOCOLS.T_NAME +
                    "("+BelriVik.BelriVik.SELECTION_PROTOCOLS.TIPO_STRUMENTO+
                    ", "+BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_GROUP+
                    ", "+BelriVik.BelriVik.SELECTION_PROTOCOLS.TIPO_VEICOLO+
                    ", "+BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_MARCA+
                    ",  "+BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_BRAND+
                    ", "+BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_VERS+
                    ", "+BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_ECU_TYPE+
                    ", "+BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_PRT+
                    ") VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}');",
                        EscapeSqlValue(Strumento),
                        EscapeSqlValue(Group),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.TIPO_VEICOLO]),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.LAST_MARCA]),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.LAST_ECU_BRAND]),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.LAST_ECU_VERS]),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.LAST_ECU_TYPE]),
                        EscapeSqlValue(CurrentSelection[SELECTION_PROTOCOLS.LAST_PRT])
                    );
            }

            // Opened again here because the earlier Get call has already closed the connection.
            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);

            if (isDBOpen() && !string.IsNullOrEmpty(Query))
            {
                executeStatement(Query);
                Close();
            }
        }

        public void SetLastSelectionVehicle(string Strumento, int VehicleType, Dictionary<string, string> CurrentSelection)
        {
            string Query = "";

            // This uses the same update-or-insert choice as SetLastSelectionProtocols, keyed by
            // strumento and the numeric vehicle type.
            if (GetLastSelectionVehicle(Strumento, VehicleType).Count > 0)
            {
                // The arguments fill {0} to {26}: {0} and {1} are the WHERE key, and {2} to {26}
                // are the 25 fields in the order of the SET list. Adding a column means adding a
                // placeholder and an argument at the same position.
                Query = string.Format("UPDATE " + BelriVik.BelriVik.SELECTION_VEHICLES.T_NAME + " SET " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MARCA + " = '{2}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO + " = '{3}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_GENERATION + " = '{4}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_CODE + " = '{5}',  " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_TYPE + " = '{6}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FUEL + " = '{7}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ANNO + " = '{8}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_VERSION + " = '{9}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_EU + " = '{10}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_US + " = '{11}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MANUF + " = '{12}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MODEL + " = '{13}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_CODE + " = '{14}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CM3 + " = '{15}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CUI + " = '{16}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_KW + " = '{17}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_PS + " = '{18}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_HP + " = '{19}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_NM + " = '{20}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FTLB + " = '{21}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_BRAND + " = '{22}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_VERS + " = '{23}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_TYPE + " = '{24}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_GROUP + " = '{25}', " +
                        BelriVik.BelriVik.SELECTION_VEHICLES.LAST_PRT + " = '{26}' " + 
                        "WHERE " + BelriVik.BelriVik.SELECTION_VEHICLES.TIPO_STRUMENTO + " = '{0}' AND " +
                                     BelriVik.BelriVik.SELECTION_VEHICLES.TIPO_VEICOLO + " = {1};",
                            EscapeSqlValue(Strumento),
                            VehicleType,
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MARCA]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_GENERATION]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_CODE]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_TYPE]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FUEL]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ANNO]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_VERSION]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_EU]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_US]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MANUF]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MODEL]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_CODE]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CM3]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CUI]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_KW]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_PS]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_HP]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_NM]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FTLB]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_BRAND]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_VERS]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_TYPE]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_GROUP]),
                            EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_PRT])
                        );
            }
            else
            {
                // The 27 columns match the 27 values in order. Only {1}, the vehicle type, is left
                // unquoted.
                Query = string.Format("INSERT INTO " + BelriVik.BelriVik.SELECTION_VEHICLES.T_NAME + 
                    "("+BelriVik.BelriVik.SELECTION_VEHICLES.TIPO_STRUMENTO+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.TIPO_VEICOLO+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MARCA+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO+
                    ",  "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_GENERATION+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_CODE+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_TYPE+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FUEL+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ANNO+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_VERSION+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_EU+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_US+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MANUF+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MODEL+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_CODE+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CM3+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CUI+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_KW+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_PS+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_HP+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_NM+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FTLB+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_BRAND+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_VERS+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_TYPE+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_GROUP+
                    ", "+BelriVik.BelriVik.SELECTION_VEHICLES.LAST_PRT+
                    ") VALUES ('{0}', {1}, '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}', '{20}', '{21}', '{22}', '{23}', '{24}', '{25}', '{26}');",
                        EscapeSqlValue(Strumento),
                        VehicleType,
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MARCA]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_GENERATION]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_CODE]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_MODELLO_TYPE]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FUEL]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ANNO]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_VERSION]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_EU]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CO2_US]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MANUF]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_MODEL]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ENG_CODE]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CM3]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_CUI]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_KW]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_PS]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_HP]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_NM]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_FTLB]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_BRAND]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_VERS]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_VEHICLES.LAST_ECU_TYPE]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_GROUP]),
                        EscapeSqlValue(CurrentSelection[BelriVik.BelriVik.SELECTION_PROTOCOLS.LAST_PRT])
                    );
            }

            // The Get call above closed its connection, so the database is opened again for the
            // write.
            Open(KSuiteGlobals.KSuiteStaticGlobals.SystemDatabasePath);

            if (isDBOpen() && !string.IsNullOrEmpty(Query))
            {
                executeStatement(Query);
                Close();
            }
        }

        /// <summary>
        /// Doubles each single quote so the value cannot end the SQL string literal it is placed
        /// in; for example d'Auto becomes d''Auto. Null stays null, and String.Format writes a null
        /// argument as empty text, so it is stored as ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
