using System;

namespace LantaRel.Type
{
    // classe con i risultati dell'elaborazione BAZAAR
    public class BazaarRes
    {
        /// <summary>
        /// A plain container whose values are stored without checks; SchemaWeek is a five-day
        /// pattern of the kind oreWeek.addOre produces.
        /// </summary>
        public BazaarRes
        (
            string label,
            string tooltip,
            string css,
            int idxDip,
            string nomeDip,
            string siglaDip,
            int idxFase,
            string schemaWeek,
            int oreTot
        )
        {
            this.Label = label;
            this.ToolTip = tooltip;
            this.Css = css;
            this.IdxDipendente = idxDip;
            this.NomeDip = nomeDip;
            this.SiglaDip = siglaDip;
            this.IdxFase = idxFase;
            this.SchemaWeek = schemaWeek;
            this.OreTot = oreTot;
        }

        // proprietà classe
        public string Label { get; set; }
        public string ToolTip { get; set; }
        public string Css { get; set; }
        public int IdxDipendente { get; set; }
        public string NomeDip { get; set; }
        public string SiglaDip { get; set; }
        public int IdxFase { get; set; }
        public string SchemaWeek { get; set; }
        public int OreTot { get; set; }
    }
}
