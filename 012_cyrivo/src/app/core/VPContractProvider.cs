using System;
using System.Collections.Generic;

using cyrivo.xpo;
using cyrivo.xpo.factory;
using cyrivo.app.core;

namespace cyrivo.app.core{
/// <summary>
/// <para>Collection von Vertragspartnern zu einem Anwender.</para>
/// </summary>
public class VPContractProvider:CYRIVOCollection
{
    internal VPContractProvider(DevExpress.Xpo.Session session, CYRIVOObject theOwner, DevExpress.Xpo.Metadata.XPMemberInfo refProperty):base(session, theOwner, refProperty)
    {
		// Default order is SVTID, then Beginn, so later contracts of the same SVT come later in
		// the list.
		if (this.Sorting.Count == 0)
		{
			this.Sorting = new DevExpress.Xpo.SortingCollection(new DevExpress.Xpo.SortProperty[]{new DevExpress.Xpo.SortProperty("SVTID", DevExpress.Xpo.DB.SortingDirection.Ascending), new DevExpress.Xpo.SortProperty("Beginn", DevExpress.Xpo.DB.SortingDirection.Ascending)});
		}
    }

	/// <summary>
	/// <para>Der Parent, also Anwender, zu dem die Collection gehört.</para>
	/// <para>Durch das »as« wird null geliefert, wenn es keine Parent gibt, oder die Parent nicht vom Anwender erbt.</para>
	/// </summary>
	public Anwender Anwender => this.Parent as Anwender;

	/// <summary>
	/// Liefert true, wenn ein heute gültiger <see cref="VPContract"/> (bei Angabe von
	/// <paramref name="fk_VPContract"/> mit dieser OID) in der Liste enthalten ist.
	/// </summary>
	public bool IsVP(int fk_VPContract = 0)
	{
		// 0 accepts any contract valid today.
		return this.GetContract(fk_VPContract, DateTime.Today) != null;
	}
	/// <summary>
	/// <para>Liefert ein neuen Vertrag mit Standardwerten.</para>
	/// <para>Der primäre Vertrag wird als Standardwert verwendet.</para>
	/// </summary>
	public VPContract AddNewVPContract()
	{
		VPContract vpc = Factory.XPO.NewEO<VPContract>( this.Session );
		// A new contract takes its defaults from the user: VPNr, the FACH for the profession, the
		// practice's state and the matching carrier.
		vpc.VPNr = this.Anwender.VPNr;
		vpc.FACH = ProfessionList.GetFACHbyProfession(this.Anwender.Profession);
		if (this.Anwender.Praxis.BLNDA.HasValue)
		{
			vpc.SVTA = SVT.GetGKKbyBLND((DVPBLND)this.Anwender.Praxis.BLNDA.Value);
			vpc.BLNDA = this.Anwender.Praxis.BLNDA;

		}
		vpc.Beginn = DateTime.Today;
		// Adding it links the contract to the owning Anwender of this collection.
		this.Add(vpc);
		return vpc;
	}

    /// <summary>
    /// Liefert eine Liste der am Stichtag wirksamen Verträge
    /// <see cref="SVT.None"/> liefert alle Verträge des Anwender zum Stichtag.
    /// </summary>
    public List<VPContract> ListOfVPContract(int? svtID = null, DateTime? pointOfTime = null)
    {
		svtID = svtID is null ? 0 : svtID;
        pointOfTime = pointOfTime is null ? DateTime.Today : pointOfTime;
        List<VPContract> result = new List<VPContract>();
        foreach (VPContract vpc in this)
        {
            // Both Beginn and Ende are inclusive; svtID below 1 matches every SVT, otherwise SVTID
            // must be set.
            if ((vpc.Ende is null && vpc.Beginn <= pointOfTime) || (vpc.Ende != null && vpc.Beginn <= pointOfTime && vpc.Ende >= pointOfTime) )
                if (svtID < 1 || vpc.SVTID == svtID)
                    result.Add(vpc);
        }
        return result;
    }

    /// <summary>
    /// Liefert mit fk_VPContract den Vertrag mit der angegebenen OID.
    /// Liefert mit pointOfTime den am pointOfTime gültigen Vertrag.
    /// Liefert null, wenn nichts gefunden wurde.
    /// </summary>
    public VPContract GetContract(int? fk_VPContract, DateTime? pointOfTime = null)
    {
        pointOfTime = pointOfTime is null ? DateTime.Today : pointOfTime;
        fk_VPContract = fk_VPContract is null ? 0 : fk_VPContract;
        // Goes backwards, so given the sort order the newest matching contract is checked first.
        for (int i = this.Count - 1; i >= 0; i--)
        {
            VPContract vp = this[i] as VPContract;
            if (fk_VPContract >= 1 && vp.Oid != fk_VPContract)
                continue;
            //WICHTIG: Solange der Stichtag <= (und nicht nur <) dem Ende ist, zählt die Behandlung und kann dementsprechend abgerechnet werden. 
            //Behandlungen am Tag des Vertragsendes zählen also noch, und die Leistung kann gegenüber der
            //GKK abgerechnet werden.
            if (vp.Beginn <= pointOfTime)
                if (vp.Ende is null)
                    return vp;
                else if (vp.Ende >= pointOfTime)
                    return vp;
                else
                    continue;
        }
        return null;
    }

    /// <summary>
    /// Liefert einen Vertrag über den Primärvertrag oder über den Abrechnungsentrag (ABRArt gesetzt).
    /// <see cref="SVT.None"/> liefert null.
    /// Bei mehreren SVT-Verträgen pro SVT-Vertrag liefert null.
    /// </summary>
    public VPContract GetSVTAContract(int svtID, DateTime? pointOfTime = null)
    {
        if (svtID < 1) { return null; }
        pointOfTime = pointOfTime is null ? DateTime.Today : pointOfTime;
        List<VPContract> svtaVPs = this.ListOfVPContract(svtID, pointOfTime);

        //Das angefragte SVTContract ist eindeutig
        if (svtaVPs.Count == 1)
            return svtaVPs[0];

        foreach (VPContract vp in this)
        {
            CYRIVOCollection vpvstrLisst = vp.Coll_VPVSTRL;
            for (int idx = vpvstrLisst.Count - 1; idx >= 0; idx--)
            { VPVSTRL vpvst = (VPVSTRL)vpvstrLisst[idx]; }
        }
        return null;
    }

    /// <summary>
    /// Liefert null.
    /// </summary>
    public static VPContract GetContract(int vpContractOid)
    {
		return null;
    }
}
} //End partial namespace
