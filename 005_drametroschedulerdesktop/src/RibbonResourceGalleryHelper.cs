/*
 * Builds two ribbon galleries, one for therapist and one for room resource settings, each in its
 * own ribbon page group. Every entry shows a checked or unchecked image that mirrors its setting's
 * Visible flag. Clicking an entry toggles Visible and commits, but it hides a setting only while
 * more than one is visible. When the shared resource setting collection reports an add, change or
 * delete, both item groups are rebuilt from it. After any list change, the first therapist entry
 * is forced visible if no shown entry is visible. Each item follows its setting and resource so
 * that its image and caption stay current.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;

namespace drametro.scheduler.desktop {

	internal class RibbonResourceGalleryHelper {

		private readonly ResourceGalleryItemGroup TherapistGalleryItemGroup;
		private readonly ResourceGalleryItemGroup RoomGalleryItemGroup;
		internal readonly RibbonPageGroup TherapistRibbonPageGroup = new RibbonPageGroup("Sichtbare Therapeuten");
		internal readonly RibbonPageGroup RoomRibbonPageGroup = new RibbonPageGroup("Sichtbare Räume");
		private Image _CheckedImage;
		private Image _UnCheckedImage;

		/// <summary>
		/// The page groups are exposed as fields so the caller can place them. The images are kept
		/// in fields because the ListChanged handler needs them again for later rebuilds.
		/// </summary>
		internal RibbonResourceGalleryHelper(drametro.ctrl.MainRibbon ribbon, Image checkedImage, Image unCheckedImage) {
			_CheckedImage = checkedImage;
			_UnCheckedImage = unCheckedImage;

			TherapistGalleryItemGroup = new ResourceGalleryItemGroup(LCDBMinister.CollLCResourceSetting.TherapistsResourceSetting, checkedImage, unCheckedImage);
			var therapistRibbonGalleryBarItem = pCreateRibbonGalleryBarItem();
			therapistRibbonGalleryBarItem.Caption = "Therapeuten";
			therapistRibbonGalleryBarItem.Gallery.Groups.Add(TherapistGalleryItemGroup);
			ribbon.AddBarItemToRibbonPageGroup(TherapistRibbonPageGroup, therapistRibbonGalleryBarItem);

			RoomGalleryItemGroup = new ResourceGalleryItemGroup(LCDBMinister.CollLCResourceSetting.RoomsResourceSetting, checkedImage, unCheckedImage);
			var roomRibbonGalleryBarItem = pCreateRibbonGalleryBarItem();
			roomRibbonGalleryBarItem.Caption = "Räume";
			roomRibbonGalleryBarItem.Gallery.Groups.Add(RoomGalleryItemGroup);
			ribbon.AddBarItemToRibbonPageGroup(RoomRibbonPageGroup, roomRibbonGalleryBarItem);

			LCDBMinister.CollLCResourceSetting.ListChanged += (s, e) => {
				// Only add, change and delete events rebuild the groups. Any other change type
				// skips ReOrganize but still runs the visibility check below.
				if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged || e.ListChangedType == ListChangedType.ItemDeleted) {
					TherapistGalleryItemGroup.ReOrganize(LCDBMinister.CollLCResourceSetting.TherapistsResourceSetting, _CheckedImage, _UnCheckedImage);
					RoomGalleryItemGroup.ReOrganize(LCDBMinister.CollLCResourceSetting.RoomsResourceSetting, _CheckedImage, _UnCheckedImage);
				}
				// After any list change, all entries shown in both galleries are checked; if none
				// is visible, the first therapist entry is made visible and committed. Without a
				// therapist entry there is none to show.
				bool BlAtLeastOneResourceSettingIsVisible = false; // at least one setting has to be visible, otherwise problems with scheduler ctrl
				foreach (ResourceGalleryItem item in TherapistGalleryItemGroup.Items) BlAtLeastOneResourceSettingIsVisible |= item.ResourceSetting.Visible;
				foreach (ResourceGalleryItem item in RoomGalleryItemGroup.Items) BlAtLeastOneResourceSettingIsVisible |= item.ResourceSetting.Visible;
				if (!BlAtLeastOneResourceSettingIsVisible && TherapistGalleryItemGroup.Items.Count > 0) {
					((ResourceGalleryItem)TherapistGalleryItemGroup.Items[0]).ResourceSetting.Visible = true;
					LCDBMinister.CommitChanges();
				}
			};
		}

		/// <summary>
		/// Both galleries share this setup. The built-in check mode is off, so the checked state is
		/// shown only by the swapped item image. Every gallery routes its clicks to
		/// pResourceGalleryItemClicked.
		/// </summary>
		private RibbonGalleryBarItem pCreateRibbonGalleryBarItem() {
			RibbonGalleryBarItem result = new RibbonGalleryBarItem();
			result.Gallery.AllowHoverImages = false;
			result.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.ZoomInside;
			result.Gallery.ShowItemText = true;
			result.Gallery.ItemTextPadding.Top = 4;
			result.Gallery.ShowGroupCaption = false;
			result.Gallery.CheckDrawMode = CheckDrawMode.OnlyImage;
			result.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Left;
			result.Gallery.ImageSize = new Size(16, 16);
			result.Gallery.ItemCheckMode = ItemCheckMode.None;
			result.Gallery.ItemClick += pResourceGalleryItemClicked;
			return result;
		}

		/// <summary>
		/// Example: with two visible settings, clicking a visible entry hides it. With only one
		/// visible setting, Visible stays true, visb equals the current value, and nothing is
		/// committed. Clicking a hidden entry always makes it visible.
		/// </summary>
		private void pResourceGalleryItemClicked(object sender, GalleryItemClickEventArgs e) {
			ResourceGalleryItem item = (ResourceGalleryItem)e.Item;
			bool visb = item.ResourceSetting.Visible;
			if (!visb) item.ResourceSetting.Visible = true;
			else if (LCDBMinister.CollLCResourceSetting.VisibleResourceSetting.Count > 1) item.ResourceSetting.Visible = false;
			// A commit happens only when the flag actually changed, so clicks that were refused
			// write nothing.
			if (visb != item.ResourceSetting.Visible) { LCDBMinister.CommitChanges(); }
		}

	}

	internal class ResourceGalleryItemGroup : GalleryItemGroup {

		public ResourceGalleryItemGroup(System.Collections.Generic.IList<LCResourceSetting> collResourceSetting, Image checkedImage, Image unCheckedImage) {
			ReOrganize(collResourceSetting, checkedImage, unCheckedImage);
		}

		/// <summary>
		/// Only settings in the passed list are examined. New items are appended to the end of the
		/// group, so their order follows when they were added rather than their position in the
		/// list.
		/// </summary>
		public void ReOrganize(System.Collections.Generic.IList<LCResourceSetting> collResourceSetting, Image checkedImage, Image unCheckedImage) {
			// goes through a ColResSetting and adds or removes items to the group respectively
			foreach (LCResourceSetting resSetting in collResourceSetting) {
				ResourceGalleryItem item = pFindItem(resSetting);
				// A deleted or unreadable setting loses its item even if it is Aktiv. An active,
				// readable setting gets an item once, because pFindItem prevents duplicates. An
				// inactive setting loses its item.
				if (resSetting.IsDeleted || !resSetting.IsReadableByCurrentUser) {
					if (item != null) Items.Remove(item); // remove here from group
				}
				else if (resSetting.Aktiv) {
					if (item == null) Items.Add(new ResourceGalleryItem(resSetting, checkedImage, unCheckedImage));
				}
				else {
					if (item != null) Items.Remove(item);
				}
			}
		}

		/// <summary>
		/// Does a linear search comparing settings with Equals. Returns null when no item holds the
		/// setting.
		/// </summary>
		private ResourceGalleryItem pFindItem(LCResourceSetting resSetting) {
			foreach (ResourceGalleryItem item in Items) {
				if (item.ResourceSetting.Equals(resSetting)) return item;
			}
			return null;
		}
	}

	internal class ResourceGalleryItem : GalleryItem {
		internal LCResourceSetting ResourceSetting;
		LCResource _Resource;
		Image _CheckedImage;
		Image _UnCheckedImage;

		/// <summary>
		/// The resource is read once here, and its Changed event is followed for caption updates.
		/// The initial image mirrors the setting's current Visible flag.
		/// </summary>
		public ResourceGalleryItem(LCResourceSetting resSetting, Image checkedImage, Image unCheckedImage) {
			_CheckedImage = checkedImage;
			_UnCheckedImage = unCheckedImage;
			ResourceSetting = resSetting;
			ResourceSetting.Changed += pResSettingChanged; 
			_Resource = ResourceSetting.Resource;
			_Resource.Changed += pResourceChanged;
			Caption = _Resource.Name;
			if (ResourceSetting.Visible) Image = checkedImage; else Image = unCheckedImage;
		}

		/// <summary>
		/// Only changes to Visible swap the image; other property changes are ignored.
		/// </summary>
		private void pResSettingChanged(object sender, ObjectChangeEventArgs e) {
			if (e.PropertyName == "Visible")
				if (ResourceSetting.Visible) Image = _CheckedImage; else Image = _UnCheckedImage;
		}

		private void pResourceChanged(object sender, ObjectChangeEventArgs e) {
			// The caption tracks renames of the resource captured in the constructor.
			if (e.PropertyName == "Name") Caption = _Resource.Name;
		}
	}
}
