/*
 * Builds one shared set of typed table adapters from DataLayer_AnagGen and points each adapter's
 * connection at one of two connection strings read from configuration. The static instance DW is
 * created when the class is first initialized. The constructor runs two steps in order: it creates
 * the adapters, then assigns their connection strings. Both steps are virtual, so a subclass can
 * replace either one.
 */
namespace LantaRel {
    /// <summary>
	/// data wrap
	/// </summary>
    public class DataWrap {

        #region Table Adapters

        #region userData

        /// <summary>
        /// Public fields assigned by avvioTableAdaptersSpec; they are null until that method runs.
        /// </summary>
        public LantaRel.DataLayer_AnagGenTableAdapters.DIRITTITableAdapter taDiritti;
        public LantaRel.DataLayer_AnagGenTableAdapters.PermessiTableAdapter taPermessi;
        public LantaRel.DataLayer_AnagGenTableAdapters.FUNZIONETableAdapter taFunzione;
        public LantaRel.DataLayer_AnagGenTableAdapters.Permessi2FunzioneTableAdapter taPermessi2Funzione;
        public LantaRel.DataLayer_AnagGenTableAdapters.CDCTableAdapter taCdc;

        public LantaRel.DataLayer_AnagGenTableAdapters.UTENTETableAdapter taUtente;
        public LantaRel.DataLayer_AnagGenTableAdapters.UserDataTableAdapter taUserData;
        public LantaRel.DataLayer_AnagGenTableAdapters.UserDataExtTableAdapter taUserDataExt;

        public LantaRel.DataLayer_AnagGenTableAdapters.LogUpdateDbTableAdapter taLogAna;

        #endregion

        #endregion

        /// <summary>
        /// Every caller that uses DW shares these adapters and their connections; the protected
        /// constructor means only derived classes can create further instances.
        /// </summary>
        public static DataWrap DW = new DataWrap();

		/// <summary>
		/// The order matters: setupConnectionStringSpec dereferences each adapter's Connection and
		/// would throw if the adapters were not created first. Overrides called here run before a
		/// subclass's own constructor body, so they cannot rely on fields that body sets.
		/// </summary>
		protected DataWrap() {
            avvioTableAdaptersSpec();
            setupConnectionStringSpec();
        }

        #region metodi inizializzazione


        /// <summary>
		/// inizializzazione table adapters
		/// </summary>
        protected virtual void avvioTableAdaptersSpec()
        {
            #region userData
            this.taCdc = new LantaRel.DataLayer_AnagGenTableAdapters.CDCTableAdapter();

            this.taDiritti = new LantaRel.DataLayer_AnagGenTableAdapters.DIRITTITableAdapter();
            this.taPermessi = new LantaRel.DataLayer_AnagGenTableAdapters.PermessiTableAdapter();
            this.taFunzione = new LantaRel.DataLayer_AnagGenTableAdapters.FUNZIONETableAdapter();
            this.taPermessi2Funzione = new LantaRel.DataLayer_AnagGenTableAdapters.Permessi2FunzioneTableAdapter();

            this.taUtente = new LantaRel.DataLayer_AnagGenTableAdapters.UTENTETableAdapter();
            this.taUserData = new LantaRel.DataLayer_AnagGenTableAdapters.UserDataTableAdapter();
            this.taUserDataExt = new LantaRel.DataLayer_AnagGenTableAdapters.UserDataExtTableAdapter();

            this.taLogAna = new LantaRel.DataLayer_AnagGenTableAdapters.LogUpdateDbTableAdapter();

            #endregion
        }

        /// <summary>
		/// setup connection string
		/// </summary>
        protected virtual void setupConnectionStringSpec()
        {
            // Both values are read once, when the instance is built, so later configuration
            // changes do not reach the adapters.
            var connectionStringCDC = utils.obj.confReadString("UtenteCdcConnectionString");
            var connectionStringPermessi = utils.obj.confReadString("PermessiConnectionString");

            // ci sono due connectionString diverse: cdc e permessi

            #region userData
            this.taCdc.Connection.ConnectionString = connectionStringCDC;

            this.taDiritti.Connection.ConnectionString = connectionStringCDC;
            this.taFunzione.Connection.ConnectionString = connectionStringCDC;

            this.taUtente.Connection.ConnectionString = connectionStringCDC;

            this.taUserData.Connection.ConnectionString = connectionStringCDC;

            this.taUserDataExt.Connection.ConnectionString = connectionStringCDC;

            this.taLogAna.Connection.ConnectionString = connectionStringCDC;

            // Only these two adapters use the second string; every other adapter above shares the
            // first one.
            this.taPermessi.Connection.ConnectionString = connectionStringPermessi;
            this.taPermessi2Funzione.Connection.ConnectionString = connectionStringPermessi;

            #endregion
        }


        #endregion
    }
}
