// Stand-in di AjaxControlToolkit: AutoCompleteExtender. Mentre si scrive nella casella (almeno MinimumPrefixLength
// caratteri) chiama il metodo ScriptService ServicePath/ServiceMethod in JSON con prefixText, count (quante voci si
// vogliono: CompletionSetCount) e, se impostato, contextKey; elenca le voci sotto la casella e, alla scelta, mette il
// testo nella casella e chiama la funzione OnClientItemSelected(source, eventArgs) con eventArgs.get_value()/get_text().
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class AutoCompleteExtender : ExtenderControlBase
    {
        public string ServicePath
        {
            get { return (string)ViewState["ServicePath"] ?? ""; }
            set { ViewState["ServicePath"] = value; }
        }

        public string ServiceMethod
        {
            get { return (string)ViewState["ServiceMethod"] ?? ""; }
            set { ViewState["ServiceMethod"] = value; }
        }

        public int MinimumPrefixLength
        {
            get { return (int?)ViewState["MinimumPrefixLength"] ?? 3; }
            set { ViewState["MinimumPrefixLength"] = value; }
        }

        /// <summary>
        /// quante voci si chiedono al servizio (parametro count)
        /// </summary>
        public int CompletionSetCount
        {
            get { return (int?)ViewState["CompletionSetCount"] ?? 10; }
            set { ViewState["CompletionSetCount"] = value; }
        }

        /// <summary>
        /// impostarlo fa inviare anche contextKey (UseContextKey = true), come nel toolkit
        /// </summary>
        public string ContextKey
        {
            get { return (string)ViewState["ContextKey"]; }
            set { ViewState["ContextKey"] = value; UseContextKey = true; }
        }

        public bool UseContextKey
        {
            get { return (bool?)ViewState["UseContextKey"] ?? false; }
            set { ViewState["UseContextKey"] = value; }
        }

        /// <summary>
        /// nome della funzione JavaScript chiamata alla scelta: funzione(source, eventArgs)
        /// </summary>
        public string OnClientItemSelected
        {
            get { return (string)ViewState["OnClientItemSelected"] ?? ""; }
            set { ViewState["OnClientItemSelected"] = value; }
        }

        /// <summary>
        /// voce per l'elenco: il testo mostrato e il valore restituito da get_value(), in JSON {"First":testo,"Second":valore}
        /// </summary>
        public static string CreateAutoCompleteItem(string text, string value)
        {
            Dictionary<string, object> coppia = new Dictionary<string, object>();
            coppia["First"] = text;
            coppia["Second"] = value;
            return Strumenti.Json(coppia);
        }

        private string avvio;

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            string casella = Strumenti.ClientId(this, TargetControlID);
            if (casella == null) return;

            string url = ServicePath != "" ? ResolveUrl(ServicePath) : Page.Request.Path;
            Dictionary<string, object> cfg = new Dictionary<string, object>();
            cfg["id"] = ClientID;
            cfg["target"] = casella;
            cfg["url"] = url + "/" + ServiceMethod;
            cfg["minLen"] = MinimumPrefixLength;
            cfg["count"] = CompletionSetCount;
            cfg["useContextKey"] = UseContextKey;
            cfg["contextKey"] = ContextKey;
            cfg["onSelected"] = OnClientItemSelected;
            // Search starts after a fixed 250 ms pause in the client script. The toolkit instead
            // waits CompletionInterval, 1000 ms by default, which this stub does not expose.
            avvio = Strumenti.PreparaAvvio(this, Libreria, "AcsAutoComplete(" + Strumenti.Json(cfg) + ");");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            Strumenti.ScriviAvvio(this, writer, Libreria, avvio);
        }

        // funzione client, definita una volta sola; una seconda chiamata per la stessa casella aggiorna la configurazione
        private const string Libreria = @"
window.AcsAutoComplete = window.AcsAutoComplete || function (cfg) {
  var box = document.getElementById(cfg.target);
  if (!box) return;
  if (box.acsCfg) { box.acsCfg = cfg; return; }
  box.acsCfg = cfg;
  box.setAttribute('autocomplete', 'off');
  var idLista = cfg.id + '_completionListElem';
  var lista = document.getElementById(idLista);
  if (!lista) {
    lista = document.createElement('div');
    lista.id = idLista;
    document.body.appendChild(lista);
  }
  lista.style.cssText = 'position:absolute;z-index:100002;display:none;background:#fff;color:#000;border:1px solid #888;' +
    'max-height:20em;overflow-y:auto;cursor:default;text-align:left;';
  var voci = [], sel = -1, timer = null, seq = 0;
  var sorgente = { get_element: function () { return box; }, get_id: function () { return box.acsCfg.id; } };

  function nascondi() { lista.style.display = 'none'; lista.innerHTML = ''; voci = []; sel = -1; }
  function evidenzia(i) {
    for (var j = 0; j < voci.length; j++) {
      voci[j].el.style.background = j == i ? '#316ac5' : '';
      voci[j].el.style.color = j == i ? '#fff' : '';
    }
    sel = i;
  }
  function funzione(nome) {
    if (!nome) return null;
    var f = window[nome];
    if (typeof f != 'function') { try { f = eval(nome); } catch (err) { f = null; } }
    return typeof f == 'function' ? f : null;
  }
  function scegli(i) {
    var v = voci[i];
    if (!v) return;
    box.value = v.text;
    nascondi();
    var f = funzione(box.acsCfg.onSelected);
    if (f) f(sorgente, {
      get_text: function () { return v.text; },
      get_value: function () { return v.value; },
      get_item: function () { return v.el; }
    });
  }
  function mostra(elenco) {
    nascondi();
    if (!elenco || !elenco.length || document.activeElement !== box) return;
    for (var i = 0; i < elenco.length; i++) {
      var s = elenco[i], t = s, v = s;
      if (typeof s == 'string' && s.charAt(0) == '{') {
        try { var p = JSON.parse(s); if (p && p.First !== undefined) { t = p.First; v = p.Second; } } catch (err) { }
      }
      t = t == null ? '' : String(t);
      var el = document.createElement('div');
      el.style.cssText = 'padding:1px 4px;white-space:nowrap;';
      el.appendChild(document.createTextNode(t));
      (function (n) {
        el.addEventListener('mousedown', function (ev) { ev.preventDefault(); scegli(n); });
        el.addEventListener('mouseover', function () { evidenzia(n); });
      })(voci.length);
      voci.push({ text: t, value: v, el: el });
      lista.appendChild(el);
    }
    var r = box.getBoundingClientRect();
    lista.style.left = (r.left + window.pageXOffset) + 'px';
    lista.style.top = (r.bottom + window.pageYOffset) + 'px';
    lista.style.minWidth = r.width + 'px';
    lista.style.display = 'block';
  }
  function cerca() {
    var c = box.acsCfg, testo = box.value;
    var mio = ++seq;
    if (testo.length < c.minLen) { nascondi(); return; }
    var dati = { prefixText: testo, count: c.count };
    if (c.useContextKey) dati.contextKey = c.contextKey;
    var x = new XMLHttpRequest();
    x.open('POST', c.url, true);
    x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
    x.onreadystatechange = function () {
      if (x.readyState != 4 || mio != seq) return;
      var r = null;
      if (x.status == 200) { try { r = JSON.parse(x.responseText); } catch (err) { r = null; } }
      mostra(r && r.d !== undefined ? r.d : r);
    };
    x.send(JSON.stringify(dati));
  }
  box.addEventListener('input', function () { clearTimeout(timer); timer = setTimeout(cerca, 250); });
  box.addEventListener('blur', function () { seq++; setTimeout(nascondi, 150); });
  box.addEventListener('keydown', function (ev) {
    if (lista.style.display == 'none') return;
    var k = ev.keyCode;
    if (k == 40) { ev.preventDefault(); evidenzia(Math.min(sel + 1, voci.length - 1)); }
    else if (k == 38) { ev.preventDefault(); evidenzia(Math.max(sel - 1, 0)); }
    else if (k == 13) { if (sel >= 0) { ev.preventDefault(); scegli(sel); } else nascondi(); }
    else if (k == 27) { nascondi(); }
  });
};
";
    }
}
