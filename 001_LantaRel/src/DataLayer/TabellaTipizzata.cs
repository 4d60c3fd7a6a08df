/*
 * Provides three base classes for a PostgreSQL data layer: typed tables, typed rows, and adapters
 * that fill those tables. A derived table passes its column list and a row factory to
 * TabellaTipizzata. A derived adapter calls riempi to fill a new instance of such a table from a
 * query. Rows read their columns through valore. Each adapter method opens its own connection from
 * the Connection property's connection string, and binds the query values in order as parameters
 * p0, p1, and so on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Npgsql;

namespace LantaRel
{
    /// <summary>
    /// base delle DataTable tipizzate: righe del tipo indicato, enumerabili e indicizzabili;
    /// Select restituisce un array del tipo di GetRowType
    /// </summary>
    public abstract class TabellaTipizzata<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
    {
        /// <summary>
        /// NewRowFromBuilder calls this, so NewRow and the load in riempi create TRow instances
        /// instead of plain DataRow; the casts in the indexer and enumerator rely on this.
        /// </summary>
        private readonly Func<DataRowBuilder, TRow> creaRiga;

        /// <summary>
        /// colonne indicate a coppie nome, tipo
        /// </summary>
        protected TabellaTipizzata(string nome, Func<DataRowBuilder, TRow> creaRiga, params object[] colonne)
            : base(nome)
        {
            this.creaRiga = creaRiga;
            // Reads the array two entries at a time as name, type pairs, so it must hold an even
            // number of entries alternating string and Type: ("Id", typeof(int), "Nome",
            // typeof(string)) adds two columns.
            for (int i = 0; i < colonne.Length; i += 2)
            {
                Columns.Add((string)colonne[i], (System.Type)colonne[i + 1]);
            }
        }

        public TRow this[int indice]
        {
            // Reads Rows directly, so an index outside 0..Count-1 throws just as DataRowCollection
            // does.
            get { return (TRow)Rows[indice]; }
        }

        public IEnumerator<TRow> GetEnumerator()
        {
            foreach (DataRow riga in Rows)
            {
                yield return (TRow)riga;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Tells DataTable which row class the table holds, so Select returns a TRow[] array.
        /// </summary>
        protected override System.Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return creaRiga(builder);
        }

    }

    /// <summary>
    /// base delle righe tipizzate: la lettura di una colonna DBNull solleva StrongTypingException
    /// </summary>
    public abstract class RigaTipizzata : DataRow
    {
        protected RigaTipizzata(DataRowBuilder builder) : base(builder) { }

        /// <summary>
        /// Casts straight to T, so T must be the exact stored type: an int column read as
        /// valore&lt;long&gt; throws InvalidCastException when unboxing.
        /// </summary>
        protected T valore<T>(string colonna)
        {
            object val = this[colonna];
            if (val is DBNull)
            {
                throw new StrongTypingException(string.Format("Il valore della colonna '{0}' nella tabella '{1}' è DBNull.", colonna, Table.TableName));
            }
            return (T)val;
        }
    }

    /// <summary>
    /// base dei TableAdapter: connessione PostgreSQL ed esecuzione di query parametriche (@p0, @p1, ...)
    /// </summary>
    public abstract class TableAdapterBase
    {
        /// <summary>
        /// Created on first read and kept until replaced; the query methods copy only its
        /// ConnectionString and open separate connections, so this instance is never opened here.
        /// </summary>
        private NpgsqlConnection _connection;

        /// <summary>
        /// per default la stringa di connessione del modulo documenti (appSettings TELRIBEXConnectionString)
        /// </summary>
        public NpgsqlConnection Connection
        {
            get
            {
                if (_connection == null)
                {
                    _connection = new NpgsqlConnection(ConfigurationManager.AppSettings["TELRIBEXConnectionString"]);
                }
                return _connection;
            }
            set { _connection = value; }
        }

        protected NpgsqlCommand comando(NpgsqlConnection con, string sql, object[] valori)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, con);
            for (int i = 0; i < valori.Length; i++)
            {
                // The names p0, p1, ... match the @p0, @p1 placeholders by position; a null value
                // is sent as DBNull.Value so it binds as SQL NULL.
                cmd.Parameters.AddWithValue("p" + i, valori[i] ?? DBNull.Value);
            }
            return cmd;
        }

        /// <summary>
        /// Builds a new T on every call and copies each reader row into it by column name; result
        /// columns the table lacks are skipped, and table columns absent from the result keep their
        /// defaults.
        /// </summary>
        protected T riempi<T>(string sql, params object[] valori) where T : DataTable, new()
        {
            T tab = new T();
            using (NpgsqlConnection con = new NpgsqlConnection(Connection.ConnectionString))
            {
                con.Open();
                using (NpgsqlDataReader rd = comando(con, sql, valori).ExecuteReader())
                {
                    while (rd.Read())
                    {
                        DataRow riga = tab.NewRow();
                        for (int i = 0; i < rd.FieldCount; i++)
                        {
                            if (tab.Columns.Contains(rd.GetName(i)))
                            {
                                riga[rd.GetName(i)] = rd.GetValue(i);
                            }
                        }
                        tab.Rows.Add(riga);
                    }
                }
            }
            // Marks every loaded row Unchanged, so later change tracking sees only edits made
            // after the load.
            tab.AcceptChanges();
            return tab;
        }

        protected object scalare(string sql, params object[] valori)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(Connection.ConnectionString))
            {
                con.Open();
                // Returns the first column of the first row; the connection is disposed when the
                // using block ends, after the value has been read.
                return comando(con, sql, valori).ExecuteScalar();
            }
        }

        protected int esegui(string sql, params object[] valori)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(Connection.ConnectionString))
            {
                con.Open();
                return comando(con, sql, valori).ExecuteNonQuery();
            }
        }
    }
}
