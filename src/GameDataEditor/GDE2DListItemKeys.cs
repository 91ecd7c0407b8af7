/*
 * Exposes two static string keys that name stored list items.
 */
namespace GameDataEditor {
	public class GDE2DListItemKeys {
		public GDE2DListItemKeys () {}

		public static string TwoDList_DevItem = "DevItem";
		public static string TwoDListCustom_custom = "custom";
	}
}
