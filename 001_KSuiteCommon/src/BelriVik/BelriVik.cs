/*
 * Wraps one SQLite database file in a helper that keeps state between calls. Open builds a
 * connection string and opens the connection. Writes then go through executeStatement, optionally
 * inside beginTransaction followed by commitTransaction or rollbackTransaction. Reads follow a
 * cursor sequence: queryExecuteReader, then queryEmpty or queryNextRow, then the queryGet*
 * accessors, then queryFinalize. The connection, the current data reader and the current
 * transaction are held in fields, so only one reader and one transaction are tracked at a time.
 * Failures in Open and executeStatement are logged and returned as false, while the query methods
 * let exceptions propagate; the nested static classes name the columns of two selection tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Data;
using System.Windows.Forms;

namespace BelriVik
{
    public class BelriVik
    {
        SQLiteTransaction globalTransaction;
        SQLiteConnection Connection;
        SQLiteDataReader DataReader;

        string GetConnectionString(string i_fileName, string password)
        {
            if(i_fileName == null)
            {
                return "";
            }
            List<string> lst = new List<string>();
            lst.Add(string.Format("Data Source={0}", i_fileName));
            if (password != null)
            {
                lst.Add(string.Format("Password={0}", password));
            }
            // Only the first element is logged, so the password part never reaches the log.
            KSuiteCommon.Logger.Debug(lst[0]);
           return string.Join(";", lst);
        }

        /// <summary>
        /// Table name and column names for SELECTION_PROTOCOLS; each column is a const copy of a
        /// KSuiteStaticGlobals constant, so those must stay compile-time constants too.
        /// </summary>
        public static class SELECTION_PROTOCOLS
        {
            public const string T_NAME = "SELECTION_PROTOCOLS";
            public const string TIPO_STRUMENTO = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_TIPO_STRUMENTO;
            public const string TIPO_VEICOLO = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_TIPO_VEICOLO;
            public const string LAST_GROUP = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_GROUP;
            public const string LAST_MARCA = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_MARCA;
            public const string LAST_ECU_BRAND = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_ECU_BRAND;
            public const string LAST_ECU_VERS = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_ECU_VERS;
            public const string LAST_ECU_TYPE = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_ECU_TYPE;
            public const string LAST_PRT = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_PRT;
        }

        /// <summary>
        /// Same pattern for SELECTION_VEHICLES, which shares TIPO_STRUMENTO, TIPO_VEICOLO,
        /// LAST_MARCA, the ECU columns, LAST_GROUP and LAST_PRT with SELECTION_PROTOCOLS.
        /// </summary>
        public static class SELECTION_VEHICLES
        {
            public const string T_NAME = "SELECTION_VEHICLES";
            public const string TIPO_STRUMENTO = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_TIPO_STRUMENTO;
            public const string TIPO_VEICOLO = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_TIPO_VEICOLO;
            public const string LAST_MARCA = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_MARCA;
            public const string LAST_MODELLO = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_MODELLO;
            public const string LAST_MODELLO_GENERATION = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_MODELLO_GENERATION;
            public const string LAST_MODELLO_CODE = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_MODELLO_CODE;
            public const string LAST_MODELLO_TYPE = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_MODELLO_TYPE;
            public const string LAST_FUEL = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_FUEL;
            public const string LAST_ANNO = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_ANNO;
            public const string LAST_VERSION = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_VERSION;
            public const string LAST_CO2_EU = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_CO2_EU;
            public const string LAST_CO2_US = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_CO2_US;
            public const string LAST_ENG_MANUF = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_ENG_MANUF;
            public const string LAST_ENG_MODEL = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_ENG_MODEL;
            public const string LAST_ENG_CODE = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_ENG_CODE;
            public const string LAST_CM3 = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_CM3;
            public const string LAST_CUI = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_CUI;
            public const string LAST_KW = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_KW;
            public const string LAST_PS = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_PS;
            public const string LAST_HP = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_HP;
            public const string LAST_NM = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_NM;
            public const string LAST_FTLB = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_FTLB;
            public const string LAST_ECU_BRAND = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_ECU_BRAND;
            public const string LAST_ECU_VERS = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_ECU_VERS;
            public const string LAST_ECU_TYPE = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_ECU_TYPE;
            public const string LAST_GROUP = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_GROUP;
            public const string LAST_PRT = KSuiteGlobals.KSuiteStaticGlobals.COLUMN_LAST_PRT;
        }

        /// <summary>
        /// Opens the file without a password.
        /// </summary>
        public bool Open(string FileName)
        {
            return Open(FileName, null);
        }

        /// <summary>
        /// Assigns a new connection to the field on each call and returns true only when its state
        /// reads Open afterwards; any exception while building or opening is logged and becomes
        /// false.
        /// </summary>
        public bool Open(string FileName, string password)
        {
            try
            {
                this.Connection = new SQLiteConnection(this.GetConnectionString(FileName, password));
                // Rebuilt with a null password so the logged string carries only the data source.
                KSuiteCommon.Logger.Debug(this.GetConnectionString(FileName, null));
                this.Connection.Open();
                KSuiteCommon.Logger.Debug(this.Connection.Database);
                KSuiteCommon.Logger.Debug(this.Connection.DataSource);
                KSuiteCommon.Logger.Debug(this.Connection.State.ToString());
                KSuiteCommon.Logger.Debug(this.Connection.Flags.ToString());
                KSuiteCommon.Logger.Debug(this.Connection.ServerVersion);
                return (this.Connection.State == ConnectionState.Open);
            } catch (Exception ex)
            {
                KSuiteCommon.Logger.Error("Errore: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Needs a prior Open, since Connection is dereferenced without a null check; a reader left
        /// open by a query is closed first.
        /// </summary>
        public void Close()
        {
            if (this.DataReader != null) this.DataReader.Close();
            if (this.Connection.State == ConnectionState.Open) this.Connection.Close();
        }

        /// <summary>
        /// Same precondition as Close: Connection must already have been created by Open.
        /// </summary>
        public bool isDBOpen()
        {
            return (this.Connection.State == ConnectionState.Open);
        }

        /// <summary>
        /// Returns the first column of the first row as an int, outside any globalTransaction; a
        /// value beyond int range makes Convert throw OverflowException.
        /// </summary>
        public int queryExecuteScalar(string Query)
        {
            SQLiteCommand cmd = this.Connection.CreateCommand();
            cmd.CommandText = Query;

            return Convert.ToInt32(cmd.ExecuteScalar(CommandBehavior.SingleRow));
        }

        /// <summary>
        /// Stores the reader in the shared DataReader field, so the queryNextRow, queryEmpty,
        /// queryGet* and queryFinalize calls that follow all act on the most recent query. The
        /// command is not attached to globalTransaction.
        /// </summary>
        public void queryExecuteReader(string Query, params SQLiteParameter[] i_parameters)
        {
            SQLiteCommand cmd = this.Connection.CreateCommand();
            cmd.CommandText = Query;
            cmd.Parameters.AddRange(i_parameters);

            this.DataReader = cmd.ExecuteReader(CommandBehavior.SingleResult);
        }

        /// <summary>
        /// The reader starts before the first row, so this must return true once before any
        /// queryGet* call can read values.
        /// </summary>
        public bool queryNextRow()
        {
            return this.DataReader.Read();
        }

        /// <summary>
        /// Uses HasRows, so it can be asked before the first queryNextRow.
        /// </summary>
        public bool queryEmpty()
        {
            return (this.DataReader.HasRows == false);
        }

        /// <summary>
        /// GetOrdinal resolves the column by name and throws if the result has no such column; SQL
        /// NULL becomes an empty string.
        /// </summary>
        public string queryGetString(string fieldName)
        {
            int i = DataReader.GetOrdinal(fieldName);
            if (DataReader.IsDBNull(i))
            {
                return string.Empty;
            }
            else
            {
                return DataReader.GetString(i);
            }
        }

        /// <summary>
        /// Reads through GetValue and Convert rather than GetInt32, so a stored 64-bit SQLite
        /// integer such as 42 becomes 42; NULL becomes 0, and a value outside int range throws
        /// OverflowException.
        /// </summary>
        public int queryGetInteger(string fieldName)
        {
            int i = DataReader.GetOrdinal(fieldName);
            if (DataReader.IsDBNull(i))
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(DataReader.GetValue(i));
            }
        }

        /// <summary>
        /// Converts to int first, so any nonzero stored number is true (2 gives true, 0 gives
        /// false); NULL becomes false.
        /// </summary>
        public bool queryGetBoolean(string fieldName)
        {
            int i = DataReader.GetOrdinal(fieldName);
            if (DataReader.IsDBNull(i))
            {
                return false;
            }
            else
            {
                return Convert.ToBoolean(Convert.ToInt32(DataReader.GetValue(i)));
            }
        }

        /// <summary>
        /// Closes the reader from queryExecuteReader, which must have run before, since DataReader
        /// is otherwise null.
        /// </summary>
        public void queryFinalize()
        {
            this.DataReader.Close();
        }

        /// <summary>
        /// The transaction is kept in a field and picked up only by executeStatement; the query
        /// methods do not use it.
        /// </summary>
        public void beginTransaction()
        {
            this.globalTransaction = this.Connection.BeginTransaction();
        }

        /// <summary>
        /// Accepts a call when no transaction is open and clears the field either way, so later
        /// statements run outside any transaction until beginTransaction is called again.
        /// </summary>
        public void commitTransaction()
        {
            if (this.globalTransaction != null) this.globalTransaction.Commit();
            this.globalTransaction = null;
        }

        /// <summary>
        /// Mirrors commitTransaction but discards the pending changes.
        /// </summary>
        public void rollbackTransaction()
        {
            if (this.globalTransaction != null) this.globalTransaction.Rollback();
            this.globalTransaction = null;
        }

        /// <summary>
        /// Binds the given parameters, enlists the command in the open transaction if there is one,
        /// and returns true once ExecuteNonQuery completes.
        /// </summary>
        public bool executeStatement(string Statement, params SQLiteParameter[] i_parameters)
        {

            SQLiteCommand cmd = this.Connection.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = Statement;
            cmd.Parameters.AddRange(i_parameters);
            if (this.globalTransaction != null) cmd.Transaction = this.globalTransaction;
            try
            {
                cmd.ExecuteNonQuery(CommandBehavior.Default);
            }
            catch (Exception ex)
            {
                // Callers see only false; the cause goes to the log.
                KSuiteCommon.Logger.Error("Errore: " + ex.Message);
                return false;
            }
            return true;
        }
    }
}
