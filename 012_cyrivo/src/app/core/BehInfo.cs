/*
 * Builds a lightweight XPO object whose string columns Col0, Col1 and so on are added at run time
 * to the class metadata, so a Behandlung's item values can be shown as one row. NewBehDokInfo
 * extends the shared class info and creates the instance. Initialize must follow, to bind the
 * Behandlung, copy its Oid and fill the columns. Later edits to a column are written back to the
 * matching Behandlung item in OnChanged, while Beginn and Ende read and write the Behandlung
 * directly.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

/* ***********************************************

   Self-made metadata

   When one object read the list with e.g. 5.000 records then 
   a new class for each record would be too slow & demanding.

   Instead of using for each record a new class one class for 
   the whole treatment list (100 columns) will be created.

   For further details you may want to look :
   
   https://cyrivo.iviewsource.com/newsgroup/devexpress.public.support.xpo/356004/programmatically-creating-xpo-classes-part-2.html

   
   ********************************************** */

namespace cyrivo.app.core {
    public sealed class BehInfo : XPLiteObject,IDisposable {

        /// <summary>
        /// Source of all values. Beginn, Ende and the column write-back need it set by Initialize
        /// first.
        /// </summary>
        Behandlung _Behandlung;
        /// <summary>
        /// Set while columns are filled, so OnChanged does not write the copied values back.
        /// </summary>
        bool _IsInitializing;


       internal BehInfo(Session session) : base(session) { }

       internal BehInfo(Session session, XPClassInfo classInfo) : base(session, classInfo) { }

       internal static BehInfo NewBehDokInfo(Session session, int colCount) {

           XPClassInfo ci = session.GetClassInfo(typeof(BehInfo));
           // Members are added to the shared class info and are never removed, so a later call
           // with a smaller count still sees the earlier columns.
           pCreateColumnMembers(ci, colCount);

           return (BehInfo)ci.CreateNewObject(session);
       }


       static void pCreateColumnMembers(XPClassInfo classBI, int colCount) {

           // FindMember skips names that already exist, which makes repeated calls harmless.
           for (int i = 0; i < colCount; i++)
               if (classBI.FindMember("Col" + i) == null)
                   classBI.CreateMember("Col" + i, typeof(string));
       }

       public void Dispose(){
         // With the reference cleared, OnChanged returns early and no more write-back happens.
         _Behandlung = null;
       }


       internal void Initialize(Behandlung behandlung,Assessment assessment){

           _Behandlung = behandlung;
           Oid = _Behandlung.Oid;
           pInitializeColProperties( assessment);
       }


       void pInitializeColProperties(Assessment assessment){

             try {
                 _IsInitializing = true;
                 // The assessment's item count sets how many columns are filled, so the Behandlung
                 // indexer must hold at least that many items.
                 int max = assessment.Coll_AssessmentItem.Count;

                 for (int i = 0; i < max; i++)
                   base.SetMemberValue(BehInfo.GetPropertyNameFromOrder(i), _Behandlung[i].ItemValue);
             }
             finally {
                 // Reset in finally, so an exception during the copy does not leave write-back
                 // switched off.
                 _IsInitializing = false;
             }
        }

        public Behandlung GetBehandlung() {
          return _Behandlung;
        }



        // ---------------------------------------- Properties -------------------------------------------

        public int Oid { get; private set; }


       [Browsable(true)]
       [System.ComponentModel.Category("Behandlung")]
       [DisplayName("Beginn des Eintrags")]
       public DateTime? Beginn {
           get { return _Behandlung.Datum; }
           set { _Behandlung.Datum = value; }
       }

       [Browsable(true)]
       [System.ComponentModel.Category("Behandlung")]
       [DisplayName("Ende des Eintrags")]
       public DateTime? Ende
       {
          get { return _Behandlung.Ende; }
          set { _Behandlung.Ende = value; }
       }


       /* --------------------------------------- Special -------------------------------------------
     * 
     * Intercept changes in dynamic dataObject & save into BehandlungItem
     */
        protected override void OnChanged(string propertyName, object oldValue, object newValue) {

            base.OnChanged(propertyName, oldValue, newValue);
            // Changes are skipped during Initialize, during XPO loading and after Dispose.
            if (_IsInitializing || IsLoading || _Behandlung == null)
                return;

            int iorder = GetOrderFromPropertyName(propertyName);
            // Names not starting with "Col" give -1 and are ignored.
            if (iorder < 0)
                return;
            // Column members are declared as string, so the cast matches the value they hold.
            _Behandlung[iorder].ItemValue = (string)newValue;
        }


        public static string GetPropertyNameFromOrder(int order) {
                return "Col" + order;
        }


        internal static int GetOrderFromPropertyName(string propertyName) {

            if (!(propertyName.StartsWith("Col")))
                return -1;

            // For example, "Col12" gives Substring(3, 2) = "12", so order 12.
            return int.Parse(propertyName.Substring(3, propertyName.Length - 3));
        }


        /// <summary>
        /// Left empty, so the base edit handling is not run.
        /// </summary>
        protected override void BeginEdit() {
        }

        protected override void EndEdit() {
        }

        protected override void CancelEdit() {
        }


        public override string ToString() {
            return Oid.ToString(); 
        }


        // ---------------------------- Equality & GetHashCode (for list) ---------------------------------

        public override bool Equals(object obj) {
            return Equals(obj as BehInfo);
        }

        public bool Equals(BehInfo obj) {
            // Identity rests on Oid alone, so two instances built for the same Behandlung count as
            // equal.
            return obj != null && obj.Oid == Oid;
        }

        public override int GetHashCode() {
           // The constant is 493, so an Oid of 5 hashes to 498.
           return unchecked(17 * 29) + Oid.GetHashCode();
        }



      }  // end of class BehInfo
} // end of namespace
