using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using cyrivo.fso;

namespace thp.rksv
{
    /// <summary>
    /// Das Datenerfassungsprotokoll (DEP) einer Kasse: ihre Belege in der Reihenfolge ihrer Nummern.
    /// </summary>
    public class RKSVDEP
    {
        public RKSVDEP(RKSVAnwender anwender)
        {
            Anwender = anwender;
            Belege = new XPCollection<RKSVBeleg>(anwender.Session, CriteriaOperator.Parse("KassenID = ?", anwender.Instance),
                new SortProperty("Nummer", SortingDirection.Ascending)).ToList();
        }

        public RKSVAnwender Anwender { get; private set; }

        public IList<RKSVBeleg> Belege { get; private set; }

        /// <summary>
        /// Der DEP-Export: je Signaturzertifikat eine Belege-Gruppe mit den Belegen als kompakte JWS.
        /// </summary>
        public void Export(File file)
        {
            IEnumerable<string> myGruppen = Belege.GroupBy(b => b.Seriennummer ?? "").Select(g =>
                "{\"Signaturzertifikat\":\"" + g.Key + "\",\"Zertifizierungsstellen\":[],\"Belege-kompakt\":["
                + string.Join(",", g.Select(b => "\"" + b.JWS + "\"")) + "]}");
            file.WriteText("{\"Belege-Gruppe\":[" + string.Join(",", myGruppen) + "]}", Encoding.UTF8);
        }
    }
}
