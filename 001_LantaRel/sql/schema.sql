-- Schema e dati minimi dell'archivio documenti (PostgreSQL).
-- Registri utenti/diritti (DataLayer_AnagGen, DS_Anagrafica), anagrafiche e documenti (DS_utils, DS_WebScip, DS_doc).

-- registro utenti e diritti per dominio/utente (DataLayer_AnagGen)
CREATE TABLE utente (
    dominio varchar(50) NOT NULL, username varchar(50) NOT NULL, cognome varchar(100), nome varchar(100),
    attivo varchar(1), matricola varchar(20), cod_cdc varchar(20), email varchar(200), sigla varchar(10),
    lingua varchar(5), abilitato varchar(1), PRIMARY KEY (dominio, username));
CREATE TABLE cdc (cod_cdc varchar(20) PRIMARY KEY, descrizione varchar(100));
CREATE TABLE funzione (cod_modulo varchar(20) NOT NULL, cod_funzione varchar(50) NOT NULL, descrizione varchar(100),
    PRIMARY KEY (cod_modulo, cod_funzione));
CREATE TABLE diritti (username varchar(50) NOT NULL, cod_cdc varchar(20) NOT NULL, cod_modulo varchar(20) NOT NULL,
    cod_funzione varchar(50) NOT NULL, valore varchar(10), PRIMARY KEY (username, cod_cdc, cod_modulo, cod_funzione));
CREATE TABLE permessi (cod_permesso varchar(20) PRIMARY KEY, gruppo varchar(20), numero integer, url varchar(200), nome varchar(100));
CREATE TABLE permessi2funzione (cod_funzione varchar(50) NOT NULL, cod_permesso varchar(20) NOT NULL, readwrite varchar(1),
    PRIMARY KEY (cod_funzione, cod_permesso));

-- registro utenti per nome AD (DS_Anagrafica)
CREATE TABLE anag_utenti (utente_ad varchar(100) PRIMARY KEY, cognome varchar(100), nome varchar(100), email varchar(200));
CREATE TABLE anag_diritti (utente_ad varchar(100) NOT NULL, cod_modulo varchar(20) NOT NULL, cod_funzione varchar(50) NOT NULL,
    PRIMARY KEY (utente_ad, cod_modulo, cod_funzione));

-- anagrafiche del modulo documenti
CREATE TABLE commesse (numero varchar(10) NOT NULL, anno varchar(4) NOT NULL, descrizione varchar(200), PRIMARY KEY (numero, anno));
CREATE TABLE fonti (fonte varchar(200) PRIMARY KEY, fax varchar(50), email varchar(200));
CREATE TABLE anagfasi (codfase varchar(2) PRIMARY KEY, descrizione varchar(100), foldername varchar(100));
CREATE TABLE anagtags (idxtag serial PRIMARY KEY, tag varchar(100) NOT NULL);

-- documenti archiviati: Nome (nome in archivio) deriva da protocollo e nome file
CREATE TABLE tbdocumenti (
    idxfile serial PRIMARY KEY, nomefile varchar(260) NOT NULL, fullpath varchar(400), userid varchar(100),
    datadoc timestamp, dataric timestamp, numerocommessa varchar(10), annocommessa varchar(4), fase varchar(100),
    fonte varchar(200), oggetto varchar(400), inout varchar(3), numero integer NOT NULL DEFAULT 0, anno integer,
    redattore varchar(200), isred boolean NOT NULL DEFAULT false);
CREATE VIEW v_tbdocumenti AS
SELECT idxfile, nomefile, fullpath, datadoc, dataric, fase, fonte, oggetto, inout, numero, anno, redattore, isred,
       numerocommessa || '-' || annocommessa AS commessa,
       CASE WHEN numero > 0 THEN anno || '-' || lpad(numero::text, 4, '0') || '_' || nomefile
            ELSE idxfile || '_' || nomefile END AS nome
  FROM tbdocumenti;
CREATE TABLE tags2doc (idxfile integer NOT NULL REFERENCES tbdocumenti ON DELETE CASCADE,
    idxtag integer NOT NULL REFERENCES anagtags ON DELETE CASCADE, PRIMARY KEY (idxfile, idxtag));
CREATE TABLE tbmetadataset (
    userid varchar(100) NOT NULL, setname varchar(100) NOT NULL, commessa varchar(20), fase varchar(100), fonte varchar(200),
    oggetto varchar(400), dataric timestamp, datadoc timestamp, path varchar(400), inout varchar(3), isproto boolean,
    isred boolean, tags varchar(400), PRIMARY KEY (userid, setname));

-- viste per i suggerimenti (label mostrata, value memorizzato)
CREATE VIEW v_selfonti AS SELECT fonte AS label, fonte AS value FROM fonti;
CREATE VIEW v_selfonti_expl AS SELECT fonte, fax, email FROM fonti;
CREATE VIEW v_selemailfornitori AS SELECT fonte AS codforn, email FROM fonti;
-- i siti memorizzano la fonte dopo utils.cleanPathName (punti tolti, spazi e segni cambiati): il fornitore si
-- ritrova confrontando solo lettere e cifre
CREATE FUNCTION chiavefonte(text) RETURNS text IMMUTABLE LANGUAGE sql AS $$
    SELECT regexp_replace(replace($1, '&', 'e'), '[^[:alnum:]]', '', 'g') $$;
CREATE VIEW v_selcommesse AS
SELECT numero || '-' || anno || ' ' || coalesce(descrizione, '') AS label, numero || '-' || anno AS value FROM commesse;
CREATE VIEW v_selfasi AS SELECT codfase || ' - ' || coalesce(descrizione, '') AS label, foldername AS value FROM anagfasi;
-- autori: elenco aggiornato a ogni login da stp_userloginrefreshdb
CREATE MATERIALIZED VIEW v_selautori AS
SELECT cognome || ' ' || nome AS label, nome || ' ' || cognome AS value FROM anag_utenti;

-- prossimo protocollo dell'anno corrente
CREATE FUNCTION stp_calcolaprotocollo() RETURNS TABLE (nextproto integer, anno integer) LANGUAGE sql AS $$
    SELECT coalesce(max(numero), 0) + 1, extract(year FROM now())::integer
      FROM tbdocumenti WHERE anno = extract(year FROM now())::integer $$;

-- aggiornamento dati al login: rigenera l'elenco autori e restituisce la durata in millisecondi
CREATE FUNCTION stp_userloginrefreshdb() RETURNS TABLE (msecexec text) LANGUAGE plpgsql AS $$
DECLARE inizio timestamptz := clock_timestamp();
BEGIN
    REFRESH MATERIALIZED VIEW v_selautori;
    RETURN QUERY SELECT ((extract(epoch FROM clock_timestamp() - inizio) * 1000)::integer)::text;
END $$;

-- dati minimi
INSERT INTO cdc VALUES ('AMM', 'Amministrazione'), ('TEC', 'Ufficio tecnico');
INSERT INTO utente VALUES
 ('TEST', 'mrossi', 'Rossi', 'Mario', '1', '1001', 'AMM', 'mario.rossi@example.com', 'MR', 'IT', 's'),
 ('TEST', 'lbianchi', 'Bianchi', 'Laura', '1', '1002', 'TEC', 'laura.bianchi@example.com', 'LB', 'IT', 's'),
 ('TEST', 'gverdi', 'Verdi', 'Giuseppe', '1', '1003', 'TEC', 'giuseppe.verdi@example.com', 'GV', 'IT', 's'),
 ('TEST', 'nessuno', 'Senza', 'Diritti', '1', '1004', 'TEC', 'senza.diritti@example.com', 'SD', 'IT', 's');
INSERT INTO anag_utenti VALUES
 ('TEST\mrossi', 'Rossi', 'Mario', 'mario.rossi@example.com'),
 ('TEST\lbianchi', 'Bianchi', 'Laura', 'laura.bianchi@example.com'),
 ('TEST\gverdi', 'Verdi', 'Giuseppe', 'giuseppe.verdi@example.com'),
 ('TEST\nessuno', 'Senza', 'Diritti', 'senza.diritti@example.com');
INSERT INTO funzione SELECT m, f, f FROM (VALUES ('TELRIBEX'), ('MELVIVAN')) mm(m),
    (VALUES ('Utente'), ('PowerUser'), ('UserRed'), ('PowerUserRed')) ff(f);
INSERT INTO diritti SELECT u, c, m, f, '-1' FROM (VALUES ('TELRIBEX'), ('MELVIVAN')) mm(m),
    (VALUES ('mrossi', 'AMM', 'PowerUser'), ('mrossi', 'AMM', 'PowerUserRed'), ('mrossi', 'AMM', 'UserRed'),
            ('lbianchi', 'TEC', 'Utente'), ('lbianchi', 'TEC', 'UserRed'), ('gverdi', 'TEC', 'Utente')) dd(u, c, f);
INSERT INTO anag_diritti SELECT 'TEST\' || username, cod_modulo, cod_funzione FROM diritti;
INSERT INTO permessi VALUES
 ('MYDOCS', 'DOC', 1, '~/MyDocs.aspx', 'I miei documenti'),
 ('GESTDOC', 'DOC', 2, '~/GestioneDocumenti.aspx', 'Gestione documenti'),
 ('HELP', 'INFO', 1, '~/Help.aspx', 'Aiuto'),
 ('ADMIN', 'ADM', 1, '~/Admin.aspx', 'Amministrazione');
INSERT INTO permessi2funzione VALUES
 ('Utente', 'MYDOCS', 'S'), ('Utente', 'GESTDOC', NULL), ('Utente', 'HELP', NULL),
 ('UserRed', 'MYDOCS', 'S'), ('UserRed', 'GESTDOC', NULL), ('UserRed', 'HELP', NULL),
 ('PowerUser', 'MYDOCS', 'S'), ('PowerUser', 'GESTDOC', 'S'), ('PowerUser', 'HELP', NULL), ('PowerUser', 'ADMIN', 'S'),
 ('PowerUserRed', 'GESTDOC', 'S');
INSERT INTO commesse VALUES ('0000', extract(year FROM now())::text, 'Senza commessa'),
 ('0101', extract(year FROM now())::text, 'Ponte sul fiume'), ('0102', extract(year FROM now())::text, 'Scuola elementare');
INSERT INTO fonti VALUES ('Azienda Esempio S.r.l.', '+39 02 0000001', 'ordini@esempio.example'),
 ('Fornitore Alfa S.p.A.', '+39 06 0000002', 'info@alfa.example'), ('Studio Beta', '', 'studio@beta.example');
INSERT INTO anagfasi VALUES ('AL', 'Altre attività', 'ALTRE'), ('PR', 'Progettazione', 'PROGETTO'), ('CO', 'Costruzione', 'CANTIERE');
INSERT INTO anagtags (tag) VALUES ('urgente'), ('contratto'), ('fattura');
