/*
 * xUnit tests of user_std against the seeded database. They cover login and logoff with the rights
 * and page permissions they load, pages that can be read but not written, users with no rights or
 * unknown users, the AD user check with and without a domain, lookups of names and emails, and the
 * creation of users and rights. Each test first calls Contesto.nuovo, which sets the request user
 * and a new session, before it reads user_std.UtSn. The expected values are the rows seeded for
 * mrossi, gverdi, lbianchi and nessuno. The last test writes rows and deletes them again.
 */
using System;
using Xunit;

namespace LantaRel.Tests
{
    public class UtenteTests
    {
        [Fact]
        public void LoginCaricaUtenteDirittiEPermessiELogoffLiTogle()
        {
            // The user name carries the domain TEST before the backslash; currUserAD gives it back
            // from ctx.User.
            Contesto.nuovo("TEST\\mrossi");
            user_std u = user_std.UtSn;
            // startUpUtente returns true when the user is loaded, and sets isAuth.
            Assert.True(u.startUpUtente(u.currUserAD));
            Assert.True(u.isAuth);
            // Format is surname, first name and the registration number in brackets.
            Assert.Equal("Rossi Mario (1001)", u.CognomeNomeMatr);
            // mrossi has exactly three rights in the seeded data; the checks below use the
            // function code of each right.
            Assert.Equal(3, u.diritti.Rows.Count);
            Assert.True(u.userHasRight("PowerUserRed"));
            Assert.False(u.userHasRight("Utente"));
            // A code that contains an apostrophe must give false, not an error.
            Assert.False(u.userHasRight("O'Brien"));
            // PowerUser, PowerUserRed e UserRed danno quattro pagine, tutte in scrittura tranne l'aiuto
            Assert.Equal(new[] { "~/Admin.aspx", "~/MyDocs.aspx", "~/GestioneDocumenti.aspx", "~/Help.aspx" },
                Array.ConvertAll(u.permessi.Select(), r => (string)r["URL"]));
            Assert.True(u.isPageEnabled("~/Help.aspx"));
            Assert.False(u.isPageWriteEnabled("~/Help.aspx"));
            Assert.True(u.isPageWriteEnabled("~/GestioneDocumenti.aspx"));
            Assert.Equal("Gestione documenti", u.nomePaginaDaPermessi("~/GestioneDocumenti.aspx"));
            // A URL that is not in permessi gives an empty name.
            Assert.Equal("", u.nomePaginaDaPermessi("~/Nessuna.aspx"));

            // After logoff the page checks give false, so the loaded permissions are cleared
            // together with isAuth.
            Assert.True(u.logOffUtente());
            Assert.False(u.isAuth);
            Assert.False(u.isPageEnabled("~/Help.aspx"));
            Assert.False(u.isPageWriteEnabled("~/GestioneDocumenti.aspx"));

            // parte l'utente indicato, anche se non è quello della richiesta
            Assert.True(u.startUpUtente("TEST\\gverdi"));
            // utente holds the name without the domain.
            Assert.Equal("gverdi", u.utente);
            // gverdi can read GestioneDocumenti but not write to it; the next test checks this in
            // detail.
            Assert.False(u.isPageWriteEnabled("~/GestioneDocumenti.aspx"));
        }

        [Fact]
        public void PermessiSoloLetturaQuandoReadwriteNonImpostato()
        {
            Contesto.nuovo("TEST\\gverdi");
            user_std u = user_std.UtSn;
            // The return value is ignored here; only the permissions that are loaded matter.
            u.startUpUtente(u.currUserAD);
            Assert.True(u.isPageEnabled("~/GestioneDocumenti.aspx"));
            // The page is enabled but cannot be written, because its readwrite flag is not set for
            // gverdi's rights.
            Assert.False(u.isPageWriteEnabled("~/GestioneDocumenti.aspx"));
            Assert.True(u.isPageWriteEnabled("~/MyDocs.aspx"));
            // Admin is not among gverdi's pages, so it is not enabled at all.
            Assert.False(u.isPageEnabled("~/Admin.aspx"));
        }

        [Fact]
        public void UtenteSenzaDirittiNonHaPermessiEUtenteSconosciutoNonParte()
        {
            Contesto.nuovo("TEST\\nessuno");
            user_std u = user_std.UtSn;
            // nessuno exists as a user, so starting works, but without rights permessi has no
            // rows.
            Assert.True(u.startUpUtente(u.currUserAD));
            Assert.Equal(0, u.permessi.Rows.Count);
            Assert.False(u.isPageEnabled("~/MyDocs.aspx"));

            Contesto.nuovo("TEST\\sconosciuto");
            // For a name that is not in the registry, the test expects an
            // IndexOutOfRangeException; an empty name returns false instead.
            Assert.Throws<IndexOutOfRangeException>(() => user_std.UtSn.startUpUtente("TEST\\sconosciuto"));
            Assert.False(user_std.UtSn.startUpUtente(""));
        }

        [Fact]
        public void ADuserOkConESenzaDominio()
        {
            Contesto.nuovo("TEST\\mrossi");
            user_std u = user_std.UtSn;
            // With the domain check on, both the domain and the user must match, and the user
            // needs at least one right (see the creation test).
            Assert.True(u.ADuserOk("TEST", "mrossi"));
            Assert.False(u.ADuserOk("ALTRO", "mrossi"));
            Assert.False(u.ADuserOk("TEST", "nessuno"));
            try
            {
                // The setting is process-wide, so finally removes it again, and the other tests
                // see the default even when an assertion fails.
                Contesto.impostaConf("authSenzaDominio", "true");
                Assert.True(u.ADuserOk("ALTRO", "mrossi"));
                Assert.False(u.ADuserOk("ALTRO", "nessuno"));
            }
            finally
            {
                Contesto.impostaConf("authSenzaDominio", null);
            }
        }

        [Fact]
        public void DatiUtenteCorrenteDalRegistroEValoriDiRipiego()
        {
            Contesto.nuovo("TEST\\lbianchi");
            // These properties read the current request user through utils.obj, with no
            // startUpUtente call.
            Assert.Equal("Bianchi Laura", utils.obj.currUserCognomeNome);
            Assert.Equal("Laura Bianchi", utils.obj.currUserNomeCognome);
            Assert.Equal("laura.bianchi@example.com", utils.obj.currUserEmail);
            // The backslash of the name is replaced by a dot, for example TEST\lbianchi becomes
            // TEST.lbianchi.
            Assert.Equal("TEST.lbianchi", utils.obj.currUser_FS);
            // The check takes the user, the application code and the function code, and looks at
            // the registry, not at the loaded session.
            Assert.True(utils.obj.userHasRight("TEST\\lbianchi", "TELRIBEX", "UserRed"));
            Assert.False(utils.obj.userHasRight("TEST\\lbianchi", "TELRIBEX", "PowerUser"));

            Contesto.nuovo("TEST\\sconosciuto");
            // For an unknown user the name properties give "-", and the email gives a fixed
            // fallback address.
            Assert.Equal("-", utils.obj.currUserCognomeNome);
            Assert.Equal("-", utils.obj.currUserNomeCognome);
            Assert.Equal("info@company.example", utils.obj.currUserEmail);

            Contesto.nuovo(null);
            Assert.Equal("", utils.obj.currUserAD);
        }

        [Fact]
        public void RicercheUtenti()
        {
            Contesto.nuovo("TEST\\mrossi");
            user_std u = user_std.UtSn;
            // The name can be looked up with or without the domain; a domain that does not match
            // gives "-".
            Assert.Equal("Rossi Mario", u.CognomeNomeDaUser("TEST\\mrossi"));
            Assert.Equal("Verdi Giuseppe", u.CognomeNomeDaUser("gverdi"));
            Assert.Equal("-", u.CognomeNomeDaUser("ALTRO\\gverdi"));
            Assert.Equal("laura.bianchi@example.com", u.emailDaUsername("lbianchi"));
            // The optional second argument is the domain, and a domain that does not match gives
            // "-".
            Assert.Equal("-", u.emailDaUsername("lbianchi", "ALTRO"));
            Assert.Equal("giuseppe.verdi@example.com", u.emailDaCognomeNome("Verdi Giuseppe"));
            // Emails of all users with that right, joined with a comma and space in the order
            // shown; an empty string when nobody has the right.
            Assert.Equal("laura.bianchi@example.com, mario.rossi@example.com", u.elencoEmailDaDiritti("TELRIBEX", "UserRed"));
            Assert.Equal("", u.elencoEmailDaDiritti("TELRIBEX", "Nessuna"));
            Assert.Equal(new[] { "UserRed", "Utente" }, Array.ConvertAll(u.funzioniUtente("TELRIBEX", "lbianchi").Select(), r => (string)r["COD_FUNZIONE"]));
            Assert.Equal("Verdi", u.rigaUtenteDaMatricola("1003").COGNOME);
            // An unknown registration number gives null, not an exception.
            Assert.Null(u.rigaUtenteDaMatricola("9999"));

            // The user is started before getEnabledCdc is read, and AMM is expected as the first
            // cost centre.
            u.startUpUtente(u.currUserAD);
            Assert.Equal("AMM", u.getEnabledCdc("TELRIBEX")[0].COD_CDC);
        }

        [Fact]
        public void CreazioneUtenteEAssegnazioneRimozioneDiritti()
        {
            Contesto.nuovo("TEST\\mrossi");
            user_std u = user_std.UtSn;
            // Clears any leftovers of an earlier run, removing the rights rows before the user
            // row.
            Contesto.sql("DELETE FROM diritti WHERE username = 'nuovo'; DELETE FROM utente WHERE username = 'nuovo'");
            Assert.True(u.creaUtente("TEST", "nuovo", "Nuovi", "Nino", "TEC", "nn@example.com", "2001", "NN"));
            // Creating the same user a second time returns false.
            Assert.False(u.creaUtente("TEST", "nuovo", "Nuovi", "Nino", "TEC", "nn@example.com", "2001", "NN"));
            Assert.Equal("Nuovi Nino", u.CognomeNomeDaUser("TEST\\nuovo"));
            // The new user has no rights yet, so the AD check fails.
            Assert.False(u.ADuserOk("TEST", "nuovo"));

            Assert.True(u.assegnaDirittoUtente("nuovo", "TEC", "TELRIBEX", "Utente"));
            // Assigning a right that is already there returns false.
            Assert.False(u.assegnaDirittoUtente("nuovo", "TEC", "TELRIBEX", "Utente"));
            Assert.True(u.ADuserOk("TEST", "nuovo"));
            Assert.True(u.rimuoviDirittoUtente("nuovo", "TEC", "TELRIBEX", "Utente"));
            // After the only right is removed, the AD check fails again.
            Assert.False(u.ADuserOk("TEST", "nuovo"));
            // The rights row is already gone through rimuoviDirittoUtente, so only the user row is
            // left to delete.
            Contesto.sql("DELETE FROM utente WHERE username = 'nuovo'");
        }
    }
}
