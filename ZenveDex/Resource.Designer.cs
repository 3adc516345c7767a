#pragma warning disable 1591

namespace ZenveDex {
	
	
	/// <summary>
	///  Bir kaynağı başvurmak için kullanabilmeniz üzere tüm kaynak tanımlayıcılarını içerir. 
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.1.0.5")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int durcv = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int okeylogo = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int playcv = 2130837506;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f070001
			public const int notification_custom_btnPlayOrStop = 2131165185;
			
			// aapt resource value: 0x7f070000
			public const int notification_custom_title = 2131165184;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f040000
			public const int notification_custom = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int Tabbar = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int Toolbar = 2130968578;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Mipmap {
			
			// aapt resource value: 0x7f030000
			public const int icon = 2130903040;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public partial class Style {
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Styleable {
			
			private Styleable() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f110000
			public const int image_share_filepaths = 2131820544;
			
			// aapt resource value: 0x7f110001
			public const int standalone_badge = 2131820545;
			
			// aapt resource value: 0x7f110002
			public const int standalone_badge_gravity_bottom_end = 2131820546;
			
			// aapt resource value: 0x7f110003
			public const int standalone_badge_gravity_bottom_start = 2131820547;
			
			// aapt resource value: 0x7f110004
			public const int standalone_badge_gravity_top_start = 2131820548;
			
			// aapt resource value: 0x7f110005
			public const int standalone_badge_offset = 2131820549;
			
			// aapt resource value: 0x7f110006
			public const int xamarin_essentials_fileprovider_file_paths = 2131820550;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
