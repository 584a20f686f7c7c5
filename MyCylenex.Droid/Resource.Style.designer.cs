#pragma warning disable 1591

namespace MyCylenex.Droid {
	
	
	/// <summary>
	/// Class containing all the different resources for the application.
	/// </summary>
	public partial class Resource {
		public partial class Style {
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
