/*
 * Defines relationship categories and the per-person notes stored under them. Category classes are
 * found by reflection and collected into a KtgRelationshipList, which accepts at most one default.
 * A Relationship persists only the category as a string and looks the category up again by Name on
 * read. RelationshipProvider is a Person's collection of relationships and creates an entry when
 * asked for a category it does not hold yet.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.helper;
using cyrivo.helper.list;
using cyrivo.xpo;
using System.Collections.Generic;

namespace cyrivo.app.core
{
	#region KtgRelationship
	public sealed class Familie : KtgRelationshipBase
	{
		internal Familie() : base() { }

		/// <summary>
		/// Makes Familie the default category; AddKtgRelationship rejects any second default.
		/// </summary>
		public override bool Default { get { return true; } }
		public override string ShortDescription { get { return "Familiäre Belange: Verwandtschaft, Lebenspartner, etc.."; } }
	}

	public sealed class Arbeit : KtgRelationshipBase
	{
		internal Arbeit() : base() { }

		public override string ShortDescription { get { return "Informationen zum beruflichen Umfeld"; } }
	}

	public sealed class Bekannte : KtgRelationshipBase
	{
		internal Bekannte() : base() { }

		public override string ShortDescription { get { return "Informationen zum sozialen Umfeld"; } }
	}

	public sealed class KtgRelationshipList : JoinList<IKtgRelationship>, IDevXListEditorDataSource
	{
		internal KtgRelationshipList() : base() { }

		/// <summary>
		/// Builds a fresh list on every read. Each type reported for IKtgRelationship is
		/// instantiated with nonPublic set, so the internal constructors can be called, and
		/// instances that do not cast to IKtgRelationship are skipped.
		/// </summary>
		public static KtgRelationshipList KtgRelationships
		{
			get
			{
				List<System.Type> myTypes = Factory.XPO.FilterCYRIVOInterface(typeof(IKtgRelationship).Name);
				KtgRelationshipList myKtgRSList = new KtgRelationshipList();
				foreach (System.Type myType in myTypes)
				{
					IKtgRelationship ktgRS = System.Activator.CreateInstance(myType, true) as IKtgRelationship;
					if (ktgRS != null) myKtgRSList.AddKtgRelationship(ktgRS);
				}
				return myKtgRSList;
			}
		}

		/// <summary>
		/// Throws if the incoming category is a default and the list already holds one, keeping at
		/// most one default.
		/// </summary>
		internal void AddKtgRelationship(IKtgRelationship ktgRS)
		{
			if (ktgRS.Default)
			{
				for (int index = 0; index < Count; index++)
				{
					if (this[index].Default)
					{
						throw new AppConfigurationException("Nur eine Relationship-Kategorie kann der Standardwert sein.");
					}
				}
			}
			Add(ktgRS);
		}

		/// <summary>
		/// Returns the first default category and throws AppConfigurationException when none is
		/// present.
		/// </summary>
		public IKtgRelationship DefaultKtgKontakt
		{
			get
			{
				for (int index = 0; index < Count; index++)
				{
					if (this[index].Default)
					{
						return this[index];
					}
				}
				throw new AppConfigurationException("Kein Standard definiert!");
			}
		}

		public string DisplayMember { get { return "Name"; } }
	}
	#endregion

	#region Relationship
	/// <summary>
	/// With deferred deletion off, XPO removes deleted rows instead of marking them.
	/// </summary>
	[DeferredDeletion(false)]
	public class Relationship : CYRIVOObject
	{
		#region constructor
		protected Relationship(Session session)
			: base(session)
		{
			this[typeof(RelationshipInformation).Name].RemoveValidation(typeof(cyrivo.xpo.validation.ValidationStringTabulator).Name);
		}
		#endregion

		#region properties

		[Size(50)]
		public string KtgRelationship
		{
			get { return GetValue<string>(typeof(KtgRelationship)); }
			set { SetValue<KtgRelationship>(value); }
		}
		[Size(255)]
		public string RelationshipInformation
		{
			get { return GetValue<string>(typeof(RelationshipInformation)); }
			set { SetValue<RelationshipInformation>(value); }
		}
		#endregion

		#region NonPersistent Properties
		[NonPersistent]
		public IKtgRelationship RelationshipKtg
		{
			// An unset category yields null without a lookup.
			get
			{
				string ktgRelationship = KtgRelationship;
				if (string.IsNullOrEmpty(ktgRelationship)) return null;
				return GetKtgRelationship(ktgRelationship);
			}
			set
			{
				KtgRelationship = cyrivo.helper.String.IfNull(value);
			}
		}
		#endregion

		#region statics
		/// <summary>
		/// Rebuilds the category list on every call and returns the first entry whose Name matches,
		/// or null.
		/// </summary>
		public static IKtgRelationship GetKtgRelationship(string ktgRelationship)
		{
			return KtgRelationshipList.KtgRelationships.Find(item => item.Name == ktgRelationship);
		}

		#endregion

		#region associations
		[Association, Persistent("FK_Person"), Aggregated]
		public Person Person { get { return GetParent<Person>(); } set { SetParent<Person>(value); } }
		#endregion

		#region Check
		/// <summary>
		/// Null or whitespace-only text counts as empty.
		/// </summary>
		public override bool IsEmpty { get { return cyrivo.helper.String.IfNull(RelationshipInformation).Trim() == ""; } }
		#endregion

		#region overrides
		public override string ToString()
		{
			return RelationshipInformation;
		}
		#endregion
	}

	public class KtgRelationship : PropertyBaseStringNotEmpty
	{
		public KtgRelationship()
		{
		}
	}
	public class RelationshipInformation : PropertyBaseString
	{
		public RelationshipInformation()
		{
		}
	}
	#endregion

	public class RelationshipProvider : CYRIVOCollection
	{
		internal RelationshipProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty)
			: base(session, theOwner, refProperty)
		{ }

		/// <summary>
		/// The collection's Parent is cast to Person for the back reference, so this works only
		/// when a Person owns the collection. The new relationship is also added here.
		/// </summary>
		public Relationship GetNewRelationship(string ktgRelationship)
		{
			Relationship myRelationship = Factory.XPO.NewEO<Relationship>(Parent.Session);
			myRelationship.KtgRelationship = ktgRelationship;
			myRelationship.Person = (Person)Parent;
			Add(myRelationship);
			return myRelationship;
		}

		internal bool ContainsRelationship(string ktgRelationship)
		{
			foreach (Relationship relationship in this)
			{
				// String.Equals on strings is ordinal and case-sensitive, so category names must
				// match exactly.
				if (relationship.KtgRelationship.Equals(ktgRelationship))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the first relationship of that category, otherwise creates one, so repeated
		/// calls do not add duplicates.
		/// </summary>
		public Relationship GetRelationshipOrNew(string ktgRelationship)
		{
			foreach (Relationship relationship in this)
			{
				if (relationship.KtgRelationship.Equals(ktgRelationship))
				{
					return relationship;
				}
			}
			return GetNewRelationship(ktgRelationship);
		}
	}
}
