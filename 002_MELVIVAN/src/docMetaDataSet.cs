/*
 * Plain value type holding one document's metadata fields; tags is a reference list, so copies of
 * the struct share the same list.
 */
using System;
using System.Collections.Generic;

namespace MELVIVAN
{

    public struct docMetaDataSet
    {
        public string commessa;
        public string fase;
        public string fonte;
        public string oggetto;
        public DateTime dataDoc;
        public DateTime dataRic;
        public string path;
        public string InOut;
        public bool reqProto;
        public bool isRed;
        public List<string> tags;
    }

}
