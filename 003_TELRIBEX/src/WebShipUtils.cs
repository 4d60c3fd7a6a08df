/*
 * Manages archived documents: builds archive folder paths from metadata, keeps per-session state
 * (temp upload folder, current metadata, record being edited, red-access flag), reads single
 * fields of a document row by idxFile, and inserts, replaces, empties or generates archived files.
 * Instance members are reached through the shared mng object, which static helpers such as
 * elencoFileTemp and dateIsOk also use. Generation goes through generaDocDaTemplate: it moves a
 * template into the user's temp folder, calls archiviaFile to insert the row and move the file
 * into the archive, re-reads the row, then fills docx placeholders or writes an eml.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using NLog;
using LantaRel;
using System.Web;
using System.Net.Mail;

namespace TELRIBEX
{
	public class WebShipUtils
	{
		/// <summary>
		/// Single shared instance; because the constructor is protected, code outside this class
		/// and its subclasses reaches the instance members only through this field.
		/// </summary>
		public static WebShipUtils mng = new WebShipUtils();

		protected Logger lg;

        protected WebShipUtils()
		{
			lg = LogManager.GetCurrentClassLogger();
		}

		#region createPath
		/// <summary>
		/// Returns a relative folder of the form /commessa/fase/InOut/fonte/yyMMdd_oggetto/, with
		/// each name part cleaned by utils.cleanPathName except InOut, which is inserted as is.
		/// oggetto is first limited to maxPathLenght. If any step throws, the result is the empty
		/// string, and generaDocDaTemplate treats an empty path as nothing to archive.
		/// </summary>
		public static string path(docMetaDataSet metaDati)
		{
			string pathArchivio = "";
			try {
				// ModuloDocumenti/Commessa/Fase/fonte/DataDoc_Oggetto
				string dataDoc = metaDati.dataDoc.ToString("yyMMdd");
				int maxFullPathLenght = utils.obj.confReadInt("maxFullPathLenght");
				int maxPathLenght = utils.obj.confReadInt("maxPathLenght");
				// The three Replace passes collapse runs of slashes that empty parts leave behind:
				// each pass roughly halves a run, so "////" becomes "//" and then "/", and runs of
				// up to eight slashes end as one.
				pathArchivio = string.Format(@"/{0}/{1}/{2}/{3}/{4}_{5}/",
                                             utils.cleanPathName(metaDati.commessa),
                                             utils.cleanPathName(metaDati.fase), 
                                             metaDati.InOut, 
                                             utils.cleanPathName(metaDati.fonte), 
                                             dataDoc, 
                                             utils.shrinkString(utils.cleanPathName(metaDati.oggetto), maxPathLenght))
                                             .Replace("//", "/").Replace("//", "/").Replace("//", "/");
				// When the whole path exceeds maxFullPathLenght, it is rebuilt with oggetto's
				// limit lowered by the excess. For example, with maxFullPathLenght 100,
				// maxPathLenght 40 and a first result of 112 characters, the limit becomes 40 - 12
				// = 28.
				if (pathArchivio.Length > maxFullPathLenght) {
					pathArchivio = string.Format(@"/{0}/{1}/{2}/{3}/{4}_{5}/",
                                             utils.cleanPathName(metaDati.commessa),
                                             utils.cleanPathName(metaDati.fase), 
                                             metaDati.InOut, 
                                             utils.cleanPathName(metaDati.fonte), 
                                             dataDoc, 
                                             utils.shrinkString(utils.cleanPathName(metaDati.oggetto), maxPathLenght - (pathArchivio.Length - maxFullPathLenght)))
                                             .Replace("//", "/").Replace("//", "/").Replace("//", "/");
				}
			} catch {
			}
			return pathArchivio;
		}
		#endregion

		/// <summary>
		/// Computed once per session: the first read builds tempUplDir/currUser_FS and stores it
		/// under UserTempPath, and later reads return the stored value. If an exception occurs, it
		/// is logged and the getter returns whatever value was reached, possibly the empty string.
		/// </summary>
		public string UserTempPath
		{
			get{
			string tempFolder = "";
			try {
				if (utils.obj.StringSessionObj("UserTempPath") != "") {
					tempFolder = utils.obj.StringSessionObj("UserTempPath");
				} else {
					tempFolder = string.Format(@"{0}/{1}", utils.obj.confReadString("tempUplDir"), utils.obj.currUser_FS);
					utils.obj.setSessionVal("UserTempPath", tempFolder);
				}
			} catch (Exception ex) {
				lg.Info("errore check directory: {0}", ex);
			}
			return tempFolder;
			}
		}

		/// <summary>
		///elenco dei file nella cartella temporanea dell'utente corrente (per l'ObjectDataSource di mod_myTempFile)
		/// </summary>
		public static FileInfo[] elencoFileTemp()
		{
			DirectoryInfo di = fileMover.checkDir(mng.UserTempPath);
			// A null result from fileMover.checkDir gives an empty array, so the data source bound
			// to this method gets no rows instead of an exception.
			return (di != null) ? di.GetFiles() : new FileInfo[0];
		}

		/// <summary>
		/// Session-backed under metaDatiDoc. If nothing usable is stored, unboxing to the struct
		/// throws and the getter returns a default docMetaDataSet whose strings and tags are null.
		/// </summary>
		public docMetaDataSet currMetaData {
			get {
				docMetaDataSet docsData = new docMetaDataSet();
				try {
				   docsData = (docMetaDataSet) utils.obj.objSessionObj("metaDatiDoc");
				} 
				catch {
				}
			return docsData;}
			set {utils.obj.setSessionVal("metaDatiDoc", value);}
		}

		#region metadati to and from files
		/// <summary>
		/// Copies the first documents row for idxFile into a new struct. If there is no row or a
		/// read fails, the error is logged and the fields set so far are returned, with the rest
		/// left at their defaults.
		/// </summary>
		public docMetaDataSet docMetaFromIdxFile(int idxFile)
		{
			docMetaDataSet docsData = new docMetaDataSet();
			try {
				DS_WebScip.tbDocumentiRow rec = utils.obj.taDoc.getByIdxFile(idxFile)[0];
				docsData.commessa = rec.Commessa;
				docsData.dataDoc = rec.DataDoc;
				docsData.dataRic = rec.DataRic;
				docsData.fase = rec.Fase;
				docsData.fonte = rec.Fonte;
				docsData.InOut = rec.InOut;
				docsData.isRed = rec.isRed;
				docsData.oggetto = rec.Oggetto;
				// Removes both archive roots from fullPath so that path is relative and can be
				// re-prefixed later by whichever root isRed selects, as aggiornaFileArchiviato and
				// deleteRecordAndFile do.
				docsData.path = rec.fullPath.Replace(utils.obj.confReadString("archiveDirRed"), "").Replace(utils.obj.confReadString("archiveDir"), "");
				// A positive Numero means the row already has a protocol number, so reqProto is
				// true; zero or less gives false.
				docsData.reqProto = (rec.Numero > 0); // potrebbe essere modificato
				DS_WebScip.Tags2DocDataTable tags = utils.obj.taTags2Doc.getByIdxFile(idxFile);
				List<string> elencoTags = new List<string>();
				foreach (DS_WebScip.Tags2DocRow tg in tags) {
					// Tags are kept as the idxTag numbers in string form, the same form
					// archiviaFile converts back with Convert.ToInt32.
					elencoTags.Add(tg.idxTag.ToString());
				}
				docsData.tags = elencoTags;
			} catch (Exception ex) {
				lg.Error("Errore creazione oggetot meta da idxFile: {0}", ex);
			}
			return docsData;
		}

		/// <summary>
		/// Session-stored id of the record being replaced; it must be set before
		/// aggiornaFileArchiviato runs, which reads it here.
		/// </summary>
		public int idxFileEdit {
			get { return utils.obj.IntSessionObj("idxFileEdit"); }
			set { utils.obj.setSessionVal("idxFileEdit", value); }
		}

		public bool metaPresent {
			get {
				bool isPresent = false;
				try {
					// Every access to currMetaData re-reads the session. Any exception during the
					// checks yields false.
					isPresent = 
						(currMetaData.commessa != "")
						&& (currMetaData.fase != "")
						&&(currMetaData.fonte != "")
						&& (currMetaData.oggetto != "")
						&& (currMetaData.InOut != "")
						&& (currMetaData.dataDoc.ToShortDateString() != "")
						;
				} catch {
				}
			return isPresent;}
		}

		/// <summary>
		///estrae il nome del file originale in upload-temp dall'idxFile
		/// </summary>
		public static string nomeFileFromIdxFile(int idxFile)
		{
			string val = "";
			try {
				// NomeFile is the name as uploaded, unlike Nome read by nomeFileFullFromIdxFile,
				// which is the name the file takes in the archive. Like the other getters in this
				// region, it returns the empty value when no row exists, because indexing [0] on
				// an empty table throws and the exception is swallowed.
				val = utils.obj.taDoc.getByIdxFile(idxFile)[0].NomeFile;
			} catch {
			}
			return val;
		}

		/// <summary>
		///estrae il nome del file dall'idxFile
		/// </summary>
		public static string nomeFileFullFromIdxFile(int idxFile)
		{
			string val = "";
			try {
				val = utils.obj.taDoc.getByIdxFile(idxFile)[0].Nome;
			} catch {
			}
			return val;
		}

		public static string protocolloFromIdxFile(int idxFile)
		{
			string val = "";
			try {
				// Joins Numero and Anno with a hyphen, for example Numero 15 and Anno 7 give
				// "15-7". The row is queried twice.
				val = string.Format("{0}-{1}",
					utils.obj.taDoc.getByIdxFile(idxFile)[0].Numero, 
					utils.obj.taDoc.getByIdxFile(idxFile)[0].Anno);
			} catch {
			}
			return val;
		}

		public static string commessaFromIdxFile(int idxFile)
		{
			string val = "";
			try {
				val = utils.obj.taDoc.getByIdxFile(idxFile)[0].Commessa;
			} catch {
			}
			return val;
		}

		public static string oggettoFromIdxFile(int idxFile)
		{
			string val = "";
			try {
				val = utils.obj.taDoc.getByIdxFile(idxFile)[0].Oggetto;
			} catch {
			}
			return val;
		}

		public static string fonteFromIdxFile(int idxFile)
		{
			string val = "";
			try {
				val = utils.obj.taDoc.getByIdxFile(idxFile)[0].Fonte;
			} catch {
			}
			return val;
		}

		public static bool isRedFromIdxFile(int idxFile)
		{
			bool val = false;
			try {
				// Returns false both for rows that are not red and when no row is found.
				val = utils.obj.taDoc.getByIdxFile(idxFile)[0].isRed;
			} catch {
			}
			return val;
		}

		public static string redattoreFromIdxFile(int idxFile)
		{
			string val = "";
			try {
				val = utils.obj.taDoc.getByIdxFile(idxFile)[0].Redattore;
			} catch {
			}
			return val;
		}

		public static string pathFromIdxFile(int idxFile)
		{
			string val = "";
			try {
				// Returns fullPath as stored, including the archive root, unlike the relative path
				// from docMetaFromIdxFile.
				val = utils.obj.taDoc.getByIdxFile(idxFile)[0].fullPath;
			} catch {
			}
			return val;
		}
		#endregion

		public static string emailDaCodForn(string codForn)
		{
			// Starts as the code itself, so when no address row exists the caller gets codForn
			// back. generaDocDaTemplate checks for an "@" to tell the two cases apart.
			string email = codForn;
			try {
				email = utils.obj.taEmailForn.getByCodForn(codForn)[0].Email;
			} catch {
			}
			return email;
		}

		#region gestione liste
		public static string stringFromList(List<string> tags, string separatore)
		{
			string elenco = "";
			if (tags.Count > 0) {
				foreach (string tag in tags) {
					elenco += string.Format("{0}{1}", tag, separatore);
				}
				// Each tag is appended with a trailing separator, and the last one is then cut
				// off: ["a","b"] with "#" gives "a#b#", then "a#b". An empty list gives the empty
				// string.
				elenco = elenco.Substring(0, elenco.Length - separatore.Length);
			}
			return elenco;
		}

		public static List<string> listFromString(string elenco, string separatore)
		{
			List<string> lst = new List<string>();
			// An empty string yields an empty list rather than one empty element, so a record
			// saved without tags reads back without tags.
			if (elenco.Length > 0) {
				// Convert.ToChar accepts only a one-character string and throws otherwise, so the
				// separator must be a single character such as "#".
				char sep = Convert.ToChar(separatore);
				lst = elenco.Split(sep).ToList();
			}
			return lst;
		}
		#endregion

		/// <summary>
		/// Does not send the message: with SpecifiedPickupDirectory, SmtpClient writes it as an
		/// .eml file into destFolder. The method returns the name of the newest .eml there,
		/// assuming that is the file just written.
		/// </summary>
		public static string CreaEml(string from, string to, string subject, string body, IEnumerable<Attachment> attachments, string destFolder)
		{
			// Disposing the MailMessage also disposes any attachments that were added.
			using (var mailMessage = new MailMessage())
			{
				mailMessage.From = new MailAddress(from);
				mailMessage.To.Add(to);
				mailMessage.Subject = subject;
				mailMessage.Body = body;
				if (attachments != null)
				{
					foreach(var attachement in attachments) 
					{
						mailMessage.Attachments.Add(attachement);
					}
				}
				var smtpClient = new SmtpClient
				{
					PickupDirectoryLocation = destFolder,
					DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory
				};
				smtpClient.Send(mailMessage);
			}
			// Impostiamo come non inviata la mail, così potrà essere spedita da Outlook
			var directory = new DirectoryInfo(destFolder);
			var newestEml = (from f in directory.GetFiles("*.eml", SearchOption.TopDirectoryOnly)
				orderby f.CreationTimeUtc descending
				select f).First();

			var unsentflag = "X-Unsent: 1";
			unsentflag += Environment.NewLine;
			// The whole file is read and the reader is closed before CreateText truncates the same
			// file, so the header line plus the original content are written back in full.
			using (var sr = newestEml.OpenText())
			{
				unsentflag += sr.ReadToEnd();
				sr.Close();
				using (var sw = newestEml.CreateText())
				{
					sw.Write(unsentflag);
					sw.Flush();
					return newestEml.Name;
				}
			}
		}

		#region eliminazione e spostamento file
		/// <summary>
		/// Inserts a documents row for the metadata, adds its tags, and moves the file from
		/// pathOrig into pathDest under the archive name that the database assigns. Returns the new
		/// idxFile, or 0 when the insert yields no positive id.
		/// </summary>
		public static int archiviaFile(docMetaDataSet docsData, string pathOrig, string pathDest, string nomeFile, string redattore)
		{
			Logger lg = LogManager.GetCurrentClassLogger();
			int idxFile = 0;
			string numProt = "";
			string prefix = "";
			string suffix = "";
			try {
				// Splits commessa at its first hyphen: "12-AB" gives prefix "12" and suffix "AB".
				// Without a hyphen, IndexOf returns -1, the first Substring throws, and both parts
				// stay empty.
				prefix = docsData.commessa.Substring(0, docsData.commessa.IndexOf("-"));
				suffix = docsData.commessa.Substring(docsData.commessa.IndexOf("-") + 1);
			} catch {
			}

			// inserimento con il primo protocollo libero: restituisce il nuovo idxFile
			int? nuovoIdxFile = 0;
			// The new row's id comes back through the ref parameter. numProt is passed empty and
			// the current directory user is recorded.
			utils.obj.taDoc.insertQuery(
				nomeFile,
				pathDest, 
				utils.obj.currUserAD, 
				docsData.reqProto, 
				docsData.dataRic, 
				docsData.dataDoc, 
				prefix, 
				suffix, 
				docsData.fase, 
				docsData.fonte, 
				docsData.oggetto, 
				docsData.InOut, 
				numProt,
				redattore,
				docsData.isRed,
				ref nuovoIdxFile);
			if (nuovoIdxFile > 0) {
				if (docsData.tags.Count > 0) {
					foreach(string tag in docsData.tags) {
						try {
							// Each tag is inserted separately, so a tag that is not an integer or
							// fails to insert is skipped without stopping the others.
							utils.obj.taTags2Doc.Insert(nuovoIdxFile.Value, Convert.ToInt32(tag));
						} catch {
						}
					}
				}
				idxFile = nuovoIdxFile.Value;
			}

			// ora effettuo copia file del sorgente nella destinazione 
			string nomefileInArchivio = nomeFileFullFromIdxFile(nuovoIdxFile.Value);
			DirectoryInfo di_DirDest = fileMover.checkDir(pathDest);
			if (di_DirDest != null) {
				string pathCompleto = string.Format("{0}/{1}", pathDest, nomefileInArchivio).Replace("//", "/");
				// The file is moved only when fileMover.fileCouldExist accepts the full target
				// path. Otherwise the problem is logged and the inserted row is left without a
				// moved file.
				if (fileMover.fileCouldExist(pathCompleto)) {
					fileMover.obj.muoviFile(pathOrig, pathDest, nomeFile, nomefileInArchivio, true);
				} else {
					lg.Error(string.Format("Impossibile creare file con questo nome: {0}", pathCompleto));
				}
			}
			return idxFile;
		}
		#endregion

		/// <summary>
		/// Replaces the file of the record in idxFileEdit with nomeFile from the user's temp
		/// folder. When the record has no path, for example because no row exists, nothing is done.
		/// </summary>
		public void aggiornaFileArchiviato(string nomeFile)
		{
			lg.Info("Caricato file {0} per sostituzione", nomeFile);
			int idxFile = mng.idxFileEdit;

			docMetaDataSet docsData = mng.docMetaFromIdxFile(idxFile);
			string pathArchivio = docsData.path;
			
			if (pathArchivio != "") {
				// Rebuilds the absolute folder from the root that isRed selects plus the relative
				// path stored in the row.
				pathArchivio = string.Format("{0}{1}", utils.obj.confReadString(docsData.isRed ? "archiveDirRed" : "archiveDir"), docsData.path);
				// elimina solo se c'è qualcosa
				fileMover.obj.eliminaFile(pathArchivio, TELRIBEX.WebShipUtils.nomeFileFullFromIdxFile(idxFile));

				// The archive name is read once before updateFile, to delete the old file, and
				// once after it, to name the new file, so these steps must stay in this order.
				utils.obj.taDoc.updateFile(idxFile, utils.obj.currUserAD, nomeFile, pathArchivio);
				lg.Info("Aggiornato in db nome file {0} per sostituzione", nomeFile);
				// elimina file su grid e cancella/sposta file nello share
				string nomeFileInArchivio = TELRIBEX.WebShipUtils.nomeFileFullFromIdxFile(idxFile);
				fileMover.obj.muoviFile(mng.UserTempPath, pathArchivio, nomeFile, nomeFileInArchivio, true);
				lg.Info("Spostato file {0} per sostituzione", nomeFile);
			}
		}

		/// <summary>
		/// Empties a record instead of deleting it: removes its archived file, overwrites the row
		/// with the emptyDocData metadata for the current time, and puts the template
		/// PRIVALIN-Proto.docx in place as its file. docsOrig is read first because the row's
		/// metadata is overwritten further on.
		/// </summary>
		public void deleteRecordAndFile(int idxFile)
		{
			const string nomeTemplateFile = "PRIVALIN-Proto.docx";
			lg.Info("Eliminato file {0} per svuotamento record", idxFile);
			
			docMetaDataSet docsOrig = mng.docMetaFromIdxFile(idxFile); // metadati ancora originali

			// carico templtae vuoto
			docMetaDataSet docsData = emptyDocData(DateTime.Now);
			string prefix = "";
			string suffix = "";
			try {
				// emptyDocData sets commessa to "0000-" plus the year, so prefix is "0000" and
				// suffix is the year.
				prefix = docsData.commessa.Substring(0, docsData.commessa.IndexOf("-"));
				suffix = docsData.commessa.Substring(docsData.commessa.IndexOf("-") + 1);
			} catch {
			}

			string pathArchivio = docsOrig.path;
			string pathTemp = "";
			if (pathArchivio != "") {
				if (docsOrig.isRed) {
					pathArchivio = string.Format("{0}{1}", utils.obj.confReadString("archiveDirRed"), docsOrig.path);
				} else {
					pathArchivio = string.Format("{0}{1}", utils.obj.confReadString("archiveDir"), docsOrig.path);
				}
				// The new location always uses archiveDirRed, matching the isRed value of true set
				// by emptyDocData, which is also written to the row.
				pathTemp = string.Format("{0}{1}", utils.obj.confReadString("archiveDirRed"), docsData.path);
				// elimina solo se c'è qualcosa
				fileMover.obj.eliminaFile(pathArchivio, TELRIBEX.WebShipUtils.nomeFileFullFromIdxFile(idxFile));
				// aggiori DB
				utils.obj.taDoc.updateQuery(idxFile, utils.obj.currUserAD, docsData.dataRic, docsData.dataDoc, prefix, suffix, docsData.fase, docsData.fonte, docsData.oggetto, docsData.InOut, docsData.isRed);
				utils.obj.taDoc.updateFile(idxFile, utils.obj.currUserAD, nomeTemplateFile, pathTemp);
				lg.Info("Aggiornato in db nome file {0} per sostituzione causa svuotamento", nomeTemplateFile);
				// elimina file su grid e cancella/sposta file nello share
				string nomeFileInArchivio = TELRIBEX.WebShipUtils.nomeFileFullFromIdxFile(idxFile);
				fileMover.obj.muoviFile("~/DocTemplates/", pathTemp, nomeTemplateFile, nomeFileInArchivio, false);
				lg.Info("Spostato file {0} per sostituzione causa svuotamento", nomeTemplateFile);
			}
		}

		#region gestione templateMetadati
		/// <summary>
		/// Saves the metadata under the pair userId and setName, with tags stored as one
		/// "#"-separated string. Null tags throw inside the try, and the set is then saved with an
		/// empty tag string.
		/// </summary>
		public void salvaTemplateMedatati(string userId, string setName, docMetaDataSet docsData)
		{
			string tags = "";
			try {
				// converto gli elementi in una stringa stile "forn#commessa#process"
				if (docsData.tags.Capacity > 0) {
					tags = stringFromList(docsData.tags, "#");
				}

			} catch {
			}
			utils.obj.taTMD.Insert(userId, setName, docsData.commessa, docsData.fase, docsData.fonte, docsData.oggetto, docsData.dataRic, docsData.dataDoc, docsData.path, docsData.InOut, docsData.reqProto, docsData.isRed, tags);
		}

		/// <summary>
		/// Reads back a set saved by salvaTemplateMedatati, splitting tags on "#". If no row
		/// matches, a default struct with null fields is returned.
		/// </summary>
		public docMetaDataSet recuperaTemplateMedatati(string userId, string setName)
		{
			docMetaDataSet docsData = new docMetaDataSet();
			try {
				DS_WebScip.tbMetaDataSetRow rec = utils.obj.taTMD.getByKey(userId, setName)[0];
				docsData.commessa = rec.Commessa;
				docsData.fase = rec.Fase;
				docsData.fonte = rec.Fonte;
				docsData.oggetto = rec.Oggetto;
				docsData.dataRic = rec.DataRic;
				docsData.dataDoc = rec.DataDoc;
				docsData.path = rec.path;
				docsData.InOut = rec.InOut;
				docsData.reqProto = rec.isProto;
					docsData.isRed = rec.isRed;
				docsData.tags = listFromString(rec.tags, "#");
			} catch {
			}
			return docsData;
		}

		public void eliminaTemplateMedatati(string userId, string setName)
		{
			utils.obj.taTMD.deleteQuery(userId, setName);
		}
		#endregion

		#region gestione livelli di accesso
		/// <summary>
		/// Computed once per session from the two red rights and then cached. The cache is cleared
		/// when mod_testata's update button empties the session.
		/// </summary>
		public bool userCanSeeRed {
			get {
				bool canSee = false;
				if (utils.obj.isInSessionObject("userCanSeeRed")) {
					canSee = utils.obj.BoolSessionObj("userCanSeeRed");
				} else {
					canSee = userIsUserRed || userIsPowerUserRed;
					utils.obj.setSessionVal("userCanSeeRed", canSee);
				}
			return canSee;}
		}
		
		public bool userIsPowerUser {
			get {
				// Unlike userCanSeeRed, this right is checked against the CodModulo module on
				// every access and is not cached.
				return utils.obj.userHasRight(utils.obj.currUserAD, utils.obj.confReadString("CodModulo"), "PowerUser");}
		}

		public bool userIsUserRed {
			get {
				return utils.obj.userHasRight(utils.obj.currUserAD, utils.obj.confReadString("CodModulo"), "UserRed");}
		}

		public bool userIsPowerUserRed {
			get {
				return utils.obj.userHasRight(utils.obj.currUserAD, utils.obj.confReadString("CodModulo"), "PowerUserRed");}
		}
		#endregion

		#region gestione documento
		/// <summary>
		/// Looks for documents of the given day, from midnight to the next midnight, that match
		/// emptyDocData's fields with filter "*". If none are found, or the search throws, it
		/// generates a new document from PRIVALIN-Proto.docx with those metadata.
		/// </summary>
		public static void dateIsOk(DateTime data)
		{
			bool result = false;
			string filter = "*";
			docMetaDataSet docsData = emptyDocData(data);

			try {
				result = (utils.obj.taDoc.getBySearch(data.Date, data.Date.AddDays(1), docsData.commessa, docsData.fase, docsData.fonte, docsData.InOut, filter, docsData.isRed).Rows.Count
					> 0);
			} catch {
			}
			if (! result) {
				// se non ci sono record che rispondono ai criteri genero la lettera per avviare il process
				string nomeTemplateFile = "PRIVALIN-Proto.docx";
				mng.generaDocDaTemplate(nomeTemplateFile, docsData);
			}
		}

		/// <summary>
		/// Builds default metadata for the date: commessa "0000-" plus the year, fase ALTRE,
		/// direction Out, red, protocol required and no tags. path is derived from these same
		/// values by path().
		/// </summary>
		public static docMetaDataSet emptyDocData(DateTime data)
		{
			docMetaDataSet docsD = new docMetaDataSet();
			docsD.commessa = string.Format(@"0000-{0}", data.Year);
			docsD.dataDoc = data;
			docsD.dataRic = data;
			docsD.fase = "ALTRE";
			docsD.fonte = "Azienda Esempio S.r.l.";
			docsD.InOut = "Out";
			docsD.oggetto = "n.d.";
			docsD.isRed = true;
			docsD.path = TELRIBEX.WebShipUtils.path(docsD);
			docsD.reqProto = true;
			docsD.tags = new List<string>();
			return docsD;
		}

		/// <summary>
		/// Returns the new idxFile, or 0 when docsData.path is empty, in which case only the
		/// template move into the temp folder takes place.
		/// </summary>
		public int generaDocDaTemplate(string nomeTemplate, docMetaDataSet docsData)
		{
			int IdxFile = 0;
			// carico template nel direttorio temporaneo
			fileMover.obj.muoviFile("~/DocTemplates/", this.UserTempPath, nomeTemplate, false);
			//	calcolo pathDest
			string pathDest = docsData.path;
			if (pathDest != "") {
				// An overlong path is only logged, and processing continues with it.
				if (pathDest.Length > utils.obj.confReadInt("maxFullPathLenght")) {
					lg.Error("Errore: trovato path troppo lungo ({0} char): {1}", pathDest.Length, pathDest);
				}
				// creo path assoluto
				string pathArchivio = "";
				if (! docsData.isRed) {
					pathArchivio = utils.obj.confReadString("archiveDir");
				} else {
					pathArchivio = utils.obj.confReadString("archiveDirRed");
				}
				pathDest = string.Format("{0}{1}", pathArchivio, docsData.path);
				//	calcolo pathOrig
				string pathOrig = UserTempPath;
				//	insert nel db e ottenimento nuovo protocollo
				string nomeFile = nomeTemplate;
				string redattore = utils.obj.currUserNomeCognome;
				// archiviaFile moves the template from the temp folder into the archive. docsData
				// is then reloaded so that later steps use the values as stored in the row.
				IdxFile = archiviaFile(docsData, pathOrig, pathDest, nomeFile, redattore);
				// aggiorno metadati
				docsData = docMetaFromIdxFile(IdxFile);
				// recupero metadati richiesti
				string nomeFileScritto = HttpContext.Current.Server.MapPath(string.Format("{0}{1}", pathDest, nomeFileFullFromIdxFile(IdxFile)));
				string protocollo = protocolloFromIdxFile(IdxFile);
				string commessa = commessaFromIdxFile(IdxFile);
				string oggetto = oggettoFromIdxFile(IdxFile);
				string fonte = fonteFromIdxFile(IdxFile);
				string fax = "-";
				try {
					DS_utils.v_selFonti_explDataTable fonti = utils.obj.taVSFE.getByFonte(fonte);
					if (fonti.Rows.Count > 0) {
						fax = fonti[0].Fax;
					}
				} catch {
				}
				// Fax stays "-" when the fonte lookup finds nothing, throws, or returns an empty
				// number.
				if (fax == "") {fax = "-";}
				// aggiorno file locale per inserimento dati documento
				if (nomeTemplate.IndexOf("docx") >= 0) {
					try {
						// Each named placeholder in the docx is replaced with the record's values.
						// A failure is logged and the record is still returned.
						officeXmlMan.replaceDocxText(nomeFileScritto, "NumProt", protocollo);
						officeXmlMan.replaceDocxText(nomeFileScritto, "DataDoc", docsData.dataDoc.ToShortDateString());
						officeXmlMan.replaceDocxText(nomeFileScritto, "NumCommessa", commessa);
						officeXmlMan.replaceDocxText(nomeFileScritto, "OggettoDoc", oggetto);
						officeXmlMan.replaceDocxText(nomeFileScritto, "RedattoreDoc", utils.obj.currUserCognomeNome);
						officeXmlMan.replaceDocxText(nomeFileScritto, "FaxNum", fax);
						officeXmlMan.replaceDocxText(nomeFileScritto, "FonteDoc", fonte);
					} catch (Exception ex) {
						lg.Error("Errore replace testo: {0}", ex);
					}
				} else if (nomeTemplate.IndexOf("eml") >= 0) {
					string from = utils.obj.currUserEmail;
					// The sender falls back to the stdEmail setting when the user's address has no
					// "@". The recipient falls back to the sender when the supplier lookup returns
					// the code instead of an address.
					if (from.IndexOf("@") < 0) {from = utils.obj.confReadString("stdEmail");}
					string to = emailDaCodForn(docsData.fonte);
					if (to.IndexOf("@") < 0) {to = from;}
					// The mailSubject and mailBody01 to mailBody05 settings are format strings:
					// {0} is a newline, {1} oggetto, {2} the protocol, {3} dataDoc, {4} commessa,
					// {5} the editor's name, and {6} the sender.
					string subj = string.Format(utils.obj.confReadString("mailSubject"), Environment.NewLine, docsData.oggetto, protocollo, docsData.dataDoc, docsData.commessa, redattore, from);
					string body = "";
					body += string.Format(utils.obj.confReadString("mailBody01"), Environment.NewLine, docsData.oggetto, protocollo, docsData.dataDoc, docsData.commessa, redattore, from);
					body += string.Format(utils.obj.confReadString("mailBody02"), Environment.NewLine, docsData.oggetto, protocollo, docsData.dataDoc, docsData.commessa, redattore, from);
					body += string.Format(utils.obj.confReadString("mailBody03"), Environment.NewLine, docsData.oggetto, protocollo, docsData.dataDoc, docsData.commessa, redattore, from);
					body += string.Format(utils.obj.confReadString("mailBody04"), Environment.NewLine, docsData.oggetto, protocollo, docsData.dataDoc, docsData.commessa, redattore, from);
					body += string.Format(utils.obj.confReadString("mailBody05"), Environment.NewLine, docsData.oggetto, protocollo, docsData.dataDoc, docsData.commessa, redattore, from);
					string emlName = TELRIBEX.WebShipUtils.CreaEml(from, to, subj, body, null, HttpContext.Current.Server.MapPath(pathDest));
					// CreaEml writes into the archive folder itself, and the new eml is then moved
					// within that folder to the row's archive name.
					fileMover.obj.muoviFile(pathDest, pathDest, emlName,  nomeFileFullFromIdxFile(IdxFile), true);
				}
			}

			return IdxFile;
		}
		#endregion

    }
}
