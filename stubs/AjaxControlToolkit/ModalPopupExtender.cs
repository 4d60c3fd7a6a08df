// Stand-in di AjaxControlToolkit: ModalPopupExtender. Il pannello PopupControlID parte nascosto; un clic sul
// controllo TargetControlID lo mostra al centro della finestra sopra uno sfondo (senza postback), un clic sul
// controllo CancelControlID lo nasconde (senza postback).
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>
    /// This stub always centres the popup and has no OkControlID, OnOkScript, X or Y, which the
    /// toolkit's ModalPopupExtender offers. Its client side is the shared window.AcsModalPopup
    /// function, whose show and hide take this control's ClientID, not a behaviour reached through
    /// $find.
    /// </summary>
    public class ModalPopupExtender : ExtenderControlBase
    {
        public string PopupControlID
        {
            get { return (string)ViewState["PopupControlID"] ?? ""; }
            set { ViewState["PopupControlID"] = value; }
        }

        public string CancelControlID
        {
            get { return (string)ViewState["CancelControlID"] ?? ""; }
            set { ViewState["CancelControlID"] = value; }
        }

        /// <summary>
        /// classe CSS dello sfondo; senza, uno sfondo grigio semitrasparente
        /// </summary>
        public string BackgroundCssClass
        {
            get { return (string)ViewState["BackgroundCssClass"] ?? ""; }
            set { ViewState["BackgroundCssClass"] = value; }
        }

        private string avvio;

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Control popup = Strumenti.Trova(this, PopupControlID);
            if (popup == null) return;
            Strumenti.Nascondi(popup);

            Dictionary<string, object> cfg = new Dictionary<string, object>();
            cfg["id"] = ClientID;
            cfg["target"] = Strumenti.ClientId(this, TargetControlID);
            cfg["popup"] = popup.ClientID;
            cfg["cancel"] = Strumenti.ClientId(this, CancelControlID);
            cfg["bgClass"] = BackgroundCssClass;
            avvio = Strumenti.PreparaAvvio(this, Libreria, "AcsModalPopup(" + Strumenti.Json(cfg) + ");");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            Strumenti.ScriviAvvio(this, writer, Libreria, avvio);
        }

        // funzione client, definita una volta sola; gli elementi si cercano per id a ogni clic
        private const string Libreria = @"
window.AcsModalPopup = window.AcsModalPopup || (function () {
  var configurazioni = {};
  function sfondo(cfg) {
    var id = cfg.id + '_backgroundElement', s = document.getElementById(id);
    if (!s) { s = document.createElement('div'); s.id = id; document.body.appendChild(s); }
    s.className = cfg.bgClass || '';
    s.style.cssText = 'position:fixed;left:0;top:0;width:100%;height:100%;z-index:10000;display:none;' +
      (cfg.bgClass ? '' : 'background:#000;opacity:0.4;');
    return s;
  }
  function mostra(id) {
    var cfg = configurazioni[id], p = document.getElementById(cfg.popup);
    if (!p) return;
    sfondo(cfg).style.display = 'block';
    p.style.position = 'fixed'; p.style.zIndex = '10001';
    p.style.left = '50%'; p.style.top = '50%'; p.style.transform = 'translate(-50%,-50%)';
    p.style.display = 'block';
  }
  function nascondi(id) {
    var cfg = configurazioni[id], p = document.getElementById(cfg.popup);
    sfondo(cfg).style.display = 'none';
    if (p) p.style.display = 'none';
  }
  function aggancia(idElemento, id, azione) {
    var el = idElemento && document.getElementById(idElemento);
    if (!el || el['acsMpe_' + id]) return;
    el['acsMpe_' + id] = true;
    el.addEventListener('click', function (ev) { ev.preventDefault(); azione(id); });
  }
  var f = function (cfg) {
    configurazioni[cfg.id] = cfg;
    nascondi(cfg.id);
    aggancia(cfg.target, cfg.id, mostra);
    aggancia(cfg.cancel, cfg.id, nascondi);
  };
  f.show = mostra;
  f.hide = nascondi;
  return f;
})();
";
    }
}
