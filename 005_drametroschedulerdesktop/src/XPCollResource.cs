/*
 * Keeps the scheduler's resource entries in one XPO collection on the global session, where each
 * entry refers to either a therapist or a room, and derives room and therapist views from it.
 * ReOrganizeLCTherapistResource and CreateNewLCRoomResource add entries and commit through
 * LCDBMinister. LCRoomResources and LCTherapistResources are built lazily as snapshots that change
 * only through explicit adds, and AddNew on the room list is routed through pAddingNewRoom. Most
 * lookups scan the collection linearly, but the Oid-based therapist and room lookups query the
 * session directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace drametro.scheduler.desktop
{
    sealed class XPCollResource : XPCollection<LCResource>
    {
        /// <summary>
        /// Lazily built room view that stays null until LCRoomResources is first read.
        /// </summary>
        LCResourceList _LCRoomResources;
        LCResourceList _LCTherapistResources;

        /// <summary>
        /// Binds to the shared global session; the casts to UnitOfWork below need that session to
        /// be a UnitOfWork, or they throw InvalidCastException.
        /// </summary>
        internal XPCollResource()
            : base(LCDBConnection.GlobalSession)
        {
        }

        void pInitializeForFirstUse() //nicht genutzt
        {
            // Adds the default room only when the collection holds no resources at all.
            if (Count == 0)
                pAddDefaultRaum();
        }

        void pAddDefaultRaum()
        {
            CreateNewLCRoomResource("Raum 1");
        }

        /// <summary>
        /// Adds a resource for each stored therapist that Contains does not match. It
        /// commits only if at least one was added, so an unchanged set causes no commit.
        /// </summary>
        public void ReOrganizeLCTherapistResource()
        {
            // Loads every therapist in the session, including those that already have a resource
            // entry; Contains filters those out.
            List<LCTherapist> aLCTherapists = new List<LCTherapist>(new XPCollection<LCTherapist>(base.Session)); //Alle Therapeuten
            bool bSaveNow = false;
            foreach (LCTherapist aLCTherapist in aLCTherapists)
            {
                if (!Contains(aLCTherapist))
                {
                    //Neue Resource für einen neuen Terapeuten
                    LCResource aNewLCResource = LCResource.CreateNewResource(aLCTherapist, (UnitOfWork)base.Session);
                    base.Add(aNewLCResource);
                    bSaveNow = true;
                }
            }
            if (bSaveNow) //Wenn Therapeut hinzugefügt wurde, muss der Commit durchgeführt werden
                LCDBMinister.CommitChanges();
        }

        public LCResource CreateNewLCRoomResource(string name)
        {
            LCRoom aNewRoom = new LCRoom((UnitOfWork)base.Session);
            aNewRoom.Guid = Guid.NewGuid();
            aNewRoom.Name = name;

            // The room is committed on its own before its resource entry is built from it, so the
            // entry refers to a stored room.
            LCDBMinister.CommitChanges();

            LCResource aNewResource = LCResource.CreateNewResource(aNewRoom, (UnitOfWork)Session);
            // The getter runs before base.Add, so a first-time build of the snapshot does not yet
            // contain the new entry, and this explicit Add does not duplicate it.
            LCRoomResources.Add(aNewResource);
            base.Add(aNewResource);

            // This second commit stores the new resource entry.
            LCDBMinister.CommitChanges();
            return aNewResource;
        }

        public bool Contains(LCTherapist therapist)
        {
            // Linear scan; a room entry whose FK_LCResourceObj equals the therapist's Oid does not
            // count, because IsTherapist is checked too.
            foreach (LCResource resource in this)
            {
                if (resource.IsTherapist && resource.FK_LCResourceObj == therapist.Oid)
                    return true;
            }
            return false;
        }

        public LCResourceList LCRoomResources
        {
            get
            {
                // Built once from the current entries; after that it changes only through explicit
                // adds, not when the collection changes.
                if (_LCRoomResources == null)
                {
                    _LCRoomResources = new LCResourceList(); //Liste der Raum-Resources
                    _LCRoomResources.RaiseListChangedEvents = true;
                    foreach (LCResource resource in this)
                        if (resource.IsRoom)
                            _LCRoomResources.Add(resource);

                    // Only the room list gets this handler; BindingList.Add does not raise
                    // AddingNew, so only AddNew calls reach pAddingNewRoom.
                    _LCRoomResources.AddingNew += new AddingNewEventHandler(pAddingNewRoom);
                }
                return _LCRoomResources;
            }
        }

        /// <summary>
        /// Wird beim AddingNew der LResource-Liste aufgerufen (zB.im RoomAsDataSource)
        /// </summary>
        void pAddingNewRoom(object sender, AddingNewEventArgs e)
        {
            LCResource newRoomResource = (LCResource)e.NewObject;
            // AddNew hands in no object: a room comes only through CreateNewLCRoomResource.
            if (newRoomResource == null || !newRoomResource.IsRoom)
            {
                _LCRoomResources.CancelNew(_LCRoomResources.IndexOf(newRoomResource));
                throw new Exception("Es muss ein Raum hinzugefügt werden.");
            }
            foreach (LCResource resource in this)
                if (resource.IsRoom && resource.FK_LCResourceObj == newRoomResource.Oid)
                {
                    throw new Exception("Ein Raum kann nicht doppelt hinzugefügt werden!");
                }
            // Save only records the entry in the session; unlike CreateNewLCRoomResource, no
            // commit happens here.
            base.Add(newRoomResource);
            newRoomResource.Save();
        }

        public LCResourceList LCTherapistResources
        {
            get
            {
                // Same one-time snapshot as the room list, but without an AddingNew handler.
                if (_LCTherapistResources == null)
                {
                    _LCTherapistResources = new LCResourceList(); //Liste der Therapeuten-Resources
                    _LCTherapistResources.RaiseListChangedEvents = true;
                    foreach (LCResource resource in this)
                        if (resource.IsTherapist)
                            _LCTherapistResources.Add(resource);
                }
                return _LCTherapistResources;
            }
        }

        public List<LCTherapist> LCTherapists
        {
            get
            {
                // Built afresh on every read, so unlike LCTherapistResources it includes entries
                // added later.
                List<LCTherapist> therapists = new List<LCTherapist>();
                foreach (LCResource resource in this)
                {
                    if (resource.IsTherapist)
                        therapists.Add(resource.LCTherapist);
                }
                return therapists;
            }
        }

        public List<LCRoom> LCRooms
        {
            get
            {
                List<LCRoom> rooms = new List<LCRoom>();
                foreach (LCResource resource in this)
                {
                    if (resource.IsRoom)
                        rooms.Add(resource.LCRoom);
                }
                return rooms;
            }
        }

        public LCResource GetLCResource(int resourceOid)
        {
            // XPCollection.Lookup finds the entry by its key within this collection.
            return Lookup(resourceOid);
        }

        /// <summary>
        /// Matches on the Oid of the referenced therapist, not on the resource entry's own Oid.
        /// </summary>
        public LCResource GetLCTherapistResource(int therapistOid)
        {
            foreach (LCResource resource in this)
            {
                if (resource.IsTherapist && resource.FK_LCResourceObj == therapistOid)
                    return resource;
            }
            return null;
        }

        public LCResource GetLCRoomResource(int roomOid)
        {
            foreach (LCResource resource in this)
            {
                if (resource.IsRoom && resource.FK_LCResourceObj == roomOid)
                    return resource;
            }
            return null;
        }

        public LCTherapist GetLCTherapist(int therapistOid)
        {
            // Queries the session rather than this collection, so it also finds therapists without
            // a resource entry; it returns null when nothing matches.
            return base.Session.FindObject<LCTherapist>(new BinaryOperator("Oid", therapistOid));
        }

        public LCRoom GetLCRoom(int roomOid)
        {
            return base.Session.FindObject<LCRoom>(new BinaryOperator("Oid", roomOid));
        }

        public LCTherapist GetLCTherapist(Guid therapistGuid)
        {
            foreach (LCResource aResource in this)
            {
                // Compares the resource entry's own Guid and returns its LCTherapist without
                // checking IsTherapist.
                if (aResource.Guid.Equals(therapistGuid))
                    return aResource.LCTherapist;
            }
            return null;
        }

        public LCRoom GetLCRoom(Guid roomGuid)
        {
            foreach (LCResource aResource in this)
            {
                if (aResource.Guid.Equals(roomGuid))
                    return aResource.LCRoom;
            }
            return null;
        }

        /// <summary>
        /// Ist die Resource ein TherapeutenResource wird das Standard-Raum-Resource zurück gegeben, anderenfalls wird null returniert.
        /// </summary>
        /// <param name="resourceOid"></param>
        /// <returns></returns>
        public LCResource GetDefaultLCResource(int resourceOid)
        {
            LCResource aResourceTherapist = GetLCResource(resourceOid);
            // Values below 1 mean there is no default: 0 returns null, while 12 looks up resource
            // 12. The given resource must exist in this collection, because its result is used
            // without a null check.
            if (aResourceTherapist.DefaultLCResource < 1)
                return null;
            return GetLCResource(aResourceTherapist.DefaultLCResource);
        }
    }
}
