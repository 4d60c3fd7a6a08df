/*
 * Holds one result row of the employment computation: display text in Label, ToolTip and Css, the
 * fields IdxDipendente, NomeDip and SiglaDip, a phase index and two integer hour values, OreEff
 * and OreBgt.
 */
using System;

namespace LantaRel.Type
{
    // classe con i risultati dell'elaborazione impiego
    public class ImpiegoRes
    {
        /// <summary>
        /// Copies each argument into the matching settable property without checks, so null strings
        /// and negative hours are stored as given.
        /// </summary>
        public ImpiegoRes
        (
            string label,
            string tooltip,
            string css,
            int idxDip,
            string nomeDip,
            string siglaDip,
            int idxFase,
            int oreEff,
            int oreBgt
        )
        {
            this.Label = label;
            this.ToolTip = tooltip;
            this.Css = css;
            this.IdxDipendente = idxDip;
            this.NomeDip = nomeDip;
            this.SiglaDip = siglaDip;
            this.IdxFase = idxFase;
            this.OreEff = oreEff;
            this.OreBgt = oreBgt;
        }

        // proprietà classe
        public string Label { get; set; }
        public string ToolTip { get; set; }
        public string Css { get; set; }
        public int IdxDipendente { get; set; }
        public string NomeDip { get; set; }
        public string SiglaDip { get; set; }
        public int IdxFase { get; set; }
        public int OreEff { get; set; }
        public int OreBgt { get; set; }
    }
}
