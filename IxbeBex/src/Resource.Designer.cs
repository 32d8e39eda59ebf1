#pragma warning disable 1591

namespace IxbeBex
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.3.3.31")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
            global::AndroidUtilities.Resource.Attribute.font = global::IxbeBex.Resource.Attribute.font;
            global::AndroidUtilities.Resource.Attribute.fontProviderAuthority = global::IxbeBex.Resource.Attribute.fontProviderAuthority;
            global::AndroidUtilities.Resource.Attribute.fontProviderCerts = global::IxbeBex.Resource.Attribute.fontProviderCerts;
            global::AndroidUtilities.Resource.Attribute.fontProviderFetchStrategy = global::IxbeBex.Resource.Attribute.fontProviderFetchStrategy;
            global::AndroidUtilities.Resource.Attribute.fontProviderFetchTimeout = global::IxbeBex.Resource.Attribute.fontProviderFetchTimeout;
            global::AndroidUtilities.Resource.Attribute.fontProviderPackage = global::IxbeBex.Resource.Attribute.fontProviderPackage;
            global::AndroidUtilities.Resource.Attribute.fontProviderQuery = global::IxbeBex.Resource.Attribute.fontProviderQuery;
            global::AndroidUtilities.Resource.Attribute.fontStyle = global::IxbeBex.Resource.Attribute.fontStyle;
            global::AndroidUtilities.Resource.Attribute.fontWeight = global::IxbeBex.Resource.Attribute.fontWeight;
            global::AndroidUtilities.Resource.Boolean.abc_action_bar_embed_tabs = global::IxbeBex.Resource.Boolean.abc_action_bar_embed_tabs;
            global::AndroidUtilities.Resource.Color.notification_action_color_filter = global::IxbeBex.Resource.Color.notification_action_color_filter;
            global::AndroidUtilities.Resource.Color.notification_icon_bg_color = global::IxbeBex.Resource.Color.notification_icon_bg_color;
            global::AndroidUtilities.Resource.Color.notification_material_background_media_default_color = global::IxbeBex.Resource.Color.notification_material_background_media_default_color;
            global::AndroidUtilities.Resource.Color.primary_text_default_material_dark = global::IxbeBex.Resource.Color.primary_text_default_material_dark;
            global::AndroidUtilities.Resource.Color.ripple_material_light = global::IxbeBex.Resource.Color.ripple_material_light;
            global::AndroidUtilities.Resource.Color.secondary_text_default_material_dark = global::IxbeBex.Resource.Color.secondary_text_default_material_dark;
            global::AndroidUtilities.Resource.Color.secondary_text_default_material_light = global::IxbeBex.Resource.Color.secondary_text_default_material_light;
            global::AndroidUtilities.Resource.Dimension.compat_button_inset_horizontal_material = global::IxbeBex.Resource.Dimension.compat_button_inset_horizontal_material;
            global::AndroidUtilities.Resource.Dimension.compat_button_inset_vertical_material = global::IxbeBex.Resource.Dimension.compat_button_inset_vertical_material;
            global::AndroidUtilities.Resource.Dimension.compat_button_padding_horizontal_material = global::IxbeBex.Resource.Dimension.compat_button_padding_horizontal_material;
            global::AndroidUtilities.Resource.Dimension.compat_button_padding_vertical_material = global::IxbeBex.Resource.Dimension.compat_button_padding_vertical_material;
            global::AndroidUtilities.Resource.Dimension.compat_control_corner_material = global::IxbeBex.Resource.Dimension.compat_control_corner_material;
            global::AndroidUtilities.Resource.Dimension.notification_action_icon_size = global::IxbeBex.Resource.Dimension.notification_action_icon_size;
            global::AndroidUtilities.Resource.Dimension.notification_action_text_size = global::IxbeBex.Resource.Dimension.notification_action_text_size;
            global::AndroidUtilities.Resource.Dimension.notification_big_circle_margin = global::IxbeBex.Resource.Dimension.notification_big_circle_margin;
            global::AndroidUtilities.Resource.Dimension.notification_content_margin_start = global::IxbeBex.Resource.Dimension.notification_content_margin_start;
            global::AndroidUtilities.Resource.Dimension.notification_large_icon_height = global::IxbeBex.Resource.Dimension.notification_large_icon_height;
            global::AndroidUtilities.Resource.Dimension.notification_large_icon_width = global::IxbeBex.Resource.Dimension.notification_large_icon_width;
            global::AndroidUtilities.Resource.Dimension.notification_main_column_padding_top = global::IxbeBex.Resource.Dimension.notification_main_column_padding_top;
            global::AndroidUtilities.Resource.Dimension.notification_media_narrow_margin = global::IxbeBex.Resource.Dimension.notification_media_narrow_margin;
            global::AndroidUtilities.Resource.Dimension.notification_right_icon_size = global::IxbeBex.Resource.Dimension.notification_right_icon_size;
            global::AndroidUtilities.Resource.Dimension.notification_right_side_padding_top = global::IxbeBex.Resource.Dimension.notification_right_side_padding_top;
            global::AndroidUtilities.Resource.Dimension.notification_small_icon_background_padding = global::IxbeBex.Resource.Dimension.notification_small_icon_background_padding;
            global::AndroidUtilities.Resource.Dimension.notification_small_icon_size_as_large = global::IxbeBex.Resource.Dimension.notification_small_icon_size_as_large;
            global::AndroidUtilities.Resource.Dimension.notification_subtext_size = global::IxbeBex.Resource.Dimension.notification_subtext_size;
            global::AndroidUtilities.Resource.Dimension.notification_top_pad = global::IxbeBex.Resource.Dimension.notification_top_pad;
            global::AndroidUtilities.Resource.Dimension.notification_top_pad_large_text = global::IxbeBex.Resource.Dimension.notification_top_pad_large_text;
            global::AndroidUtilities.Resource.Drawable.notification_action_background = global::IxbeBex.Resource.Drawable.notification_action_background;
            global::AndroidUtilities.Resource.Drawable.notification_bg = global::IxbeBex.Resource.Drawable.notification_bg;
            global::AndroidUtilities.Resource.Drawable.notification_bg_low = global::IxbeBex.Resource.Drawable.notification_bg_low;
            global::AndroidUtilities.Resource.Drawable.notification_bg_low_normal = global::IxbeBex.Resource.Drawable.notification_bg_low_normal;
            global::AndroidUtilities.Resource.Drawable.notification_bg_low_pressed = global::IxbeBex.Resource.Drawable.notification_bg_low_pressed;
            global::AndroidUtilities.Resource.Drawable.notification_bg_normal = global::IxbeBex.Resource.Drawable.notification_bg_normal;
            global::AndroidUtilities.Resource.Drawable.notification_bg_normal_pressed = global::IxbeBex.Resource.Drawable.notification_bg_normal_pressed;
            global::AndroidUtilities.Resource.Drawable.notification_icon_background = global::IxbeBex.Resource.Drawable.notification_icon_background;
            global::AndroidUtilities.Resource.Drawable.notification_template_icon_bg = global::IxbeBex.Resource.Drawable.notification_template_icon_bg;
            global::AndroidUtilities.Resource.Drawable.notification_template_icon_low_bg = global::IxbeBex.Resource.Drawable.notification_template_icon_low_bg;
            global::AndroidUtilities.Resource.Drawable.notification_tile_bg = global::IxbeBex.Resource.Drawable.notification_tile_bg;
            global::AndroidUtilities.Resource.Drawable.notify_panel_notification_icon_bg = global::IxbeBex.Resource.Drawable.notify_panel_notification_icon_bg;
            global::AndroidUtilities.Resource.Id.action0 = global::IxbeBex.Resource.Id.action0;
            global::AndroidUtilities.Resource.Id.actions = global::IxbeBex.Resource.Id.actions;
            global::AndroidUtilities.Resource.Id.action_container = global::IxbeBex.Resource.Id.action_container;
            global::AndroidUtilities.Resource.Id.action_divider = global::IxbeBex.Resource.Id.action_divider;
            global::AndroidUtilities.Resource.Id.action_image = global::IxbeBex.Resource.Id.action_image;
            global::AndroidUtilities.Resource.Id.action_text = global::IxbeBex.Resource.Id.action_text;
            global::AndroidUtilities.Resource.Id.async = global::IxbeBex.Resource.Id.async;
            global::AndroidUtilities.Resource.Id.blocking = global::IxbeBex.Resource.Id.blocking;
            global::AndroidUtilities.Resource.Id.cancel_action = global::IxbeBex.Resource.Id.cancel_action;
            global::AndroidUtilities.Resource.Id.chronometer = global::IxbeBex.Resource.Id.chronometer;
            global::AndroidUtilities.Resource.Id.end_padder = global::IxbeBex.Resource.Id.end_padder;
            global::AndroidUtilities.Resource.Id.forever = global::IxbeBex.Resource.Id.forever;
            global::AndroidUtilities.Resource.Id.icon = global::IxbeBex.Resource.Id.icon;
            global::AndroidUtilities.Resource.Id.icon_group = global::IxbeBex.Resource.Id.icon_group;
            global::AndroidUtilities.Resource.Id.info = global::IxbeBex.Resource.Id.info;
            global::AndroidUtilities.Resource.Id.italic = global::IxbeBex.Resource.Id.italic;
            global::AndroidUtilities.Resource.Id.line1 = global::IxbeBex.Resource.Id.line1;
            global::AndroidUtilities.Resource.Id.line3 = global::IxbeBex.Resource.Id.line3;
            global::AndroidUtilities.Resource.Id.media_actions = global::IxbeBex.Resource.Id.media_actions;
            global::AndroidUtilities.Resource.Id.normal = global::IxbeBex.Resource.Id.normal;
            global::AndroidUtilities.Resource.Id.notification_background = global::IxbeBex.Resource.Id.notification_background;
            global::AndroidUtilities.Resource.Id.notification_main_column = global::IxbeBex.Resource.Id.notification_main_column;
            global::AndroidUtilities.Resource.Id.notification_main_column_container = global::IxbeBex.Resource.Id.notification_main_column_container;
            global::AndroidUtilities.Resource.Id.right_icon = global::IxbeBex.Resource.Id.right_icon;
            global::AndroidUtilities.Resource.Id.right_side = global::IxbeBex.Resource.Id.right_side;
            global::AndroidUtilities.Resource.Id.status_bar_latest_event_content = global::IxbeBex.Resource.Id.status_bar_latest_event_content;
            global::AndroidUtilities.Resource.Id.text = global::IxbeBex.Resource.Id.text;
            global::AndroidUtilities.Resource.Id.text2 = global::IxbeBex.Resource.Id.text2;
            global::AndroidUtilities.Resource.Id.time = global::IxbeBex.Resource.Id.time;
            global::AndroidUtilities.Resource.Id.title = global::IxbeBex.Resource.Id.title;
            global::AndroidUtilities.Resource.Integer.cancel_button_image_alpha = global::IxbeBex.Resource.Integer.cancel_button_image_alpha;
            global::AndroidUtilities.Resource.Integer.google_play_services_version = global::IxbeBex.Resource.Integer.google_play_services_version;
            global::AndroidUtilities.Resource.Integer.status_bar_notification_info_maxnum = global::IxbeBex.Resource.Integer.status_bar_notification_info_maxnum;
            global::AndroidUtilities.Resource.Layout.notification_action = global::IxbeBex.Resource.Layout.notification_action;
            global::AndroidUtilities.Resource.Layout.notification_action_tombstone = global::IxbeBex.Resource.Layout.notification_action_tombstone;
            global::AndroidUtilities.Resource.Layout.notification_media_action = global::IxbeBex.Resource.Layout.notification_media_action;
            global::AndroidUtilities.Resource.Layout.notification_media_cancel_action = global::IxbeBex.Resource.Layout.notification_media_cancel_action;
            global::AndroidUtilities.Resource.Layout.notification_template_big_media = global::IxbeBex.Resource.Layout.notification_template_big_media;
            global::AndroidUtilities.Resource.Layout.notification_template_big_media_custom = global::IxbeBex.Resource.Layout.notification_template_big_media_custom;
            global::AndroidUtilities.Resource.Layout.notification_template_big_media_narrow = global::IxbeBex.Resource.Layout.notification_template_big_media_narrow;
            global::AndroidUtilities.Resource.Layout.notification_template_big_media_narrow_custom = global::IxbeBex.Resource.Layout.notification_template_big_media_narrow_custom;
            global::AndroidUtilities.Resource.Layout.notification_template_custom_big = global::IxbeBex.Resource.Layout.notification_template_custom_big;
            global::AndroidUtilities.Resource.Layout.notification_template_icon_group = global::IxbeBex.Resource.Layout.notification_template_icon_group;
            global::AndroidUtilities.Resource.Layout.notification_template_lines_media = global::IxbeBex.Resource.Layout.notification_template_lines_media;
            global::AndroidUtilities.Resource.Layout.notification_template_media = global::IxbeBex.Resource.Layout.notification_template_media;
            global::AndroidUtilities.Resource.Layout.notification_template_media_custom = global::IxbeBex.Resource.Layout.notification_template_media_custom;
            global::AndroidUtilities.Resource.Layout.notification_template_part_chronometer = global::IxbeBex.Resource.Layout.notification_template_part_chronometer;
            global::AndroidUtilities.Resource.Layout.notification_template_part_time = global::IxbeBex.Resource.Layout.notification_template_part_time;
            global::AndroidUtilities.Resource.String.common_google_play_services_unknown_issue = global::IxbeBex.Resource.String.common_google_play_services_unknown_issue;
            global::AndroidUtilities.Resource.String.status_bar_notification_info_overflow = global::IxbeBex.Resource.String.status_bar_notification_info_overflow;
            global::AndroidUtilities.Resource.Style.TextAppearance_Compat_Notification = global::IxbeBex.Resource.Style.TextAppearance_Compat_Notification;
            global::AndroidUtilities.Resource.Style.TextAppearance_Compat_Notification_Info = global::IxbeBex.Resource.Style.TextAppearance_Compat_Notification_Info;
            global::AndroidUtilities.Resource.Style.TextAppearance_Compat_Notification_Info_Media = global::IxbeBex.Resource.Style.TextAppearance_Compat_Notification_Info_Media;
            global::AndroidUtilities.Resource.Style.TextAppearance_Compat_Notification_Line2 = global::IxbeBex.Resource.Style.TextAppearance_Compat_Notification_Line2;
            global::AndroidUtilities.Resource.Style.TextAppearance_Compat_Notification_Line2_Media = global::IxbeBex.Resource.Style.TextAppearance_Compat_Notification_Line2_Media;
            global::AndroidUtilities.Resource.Style.TextAppearance_Compat_Notification_Media = global::IxbeBex.Resource.Style.TextAppearance_Compat_Notification_Media;
            global::AndroidUtilities.Resource.Style.TextAppearance_Compat_Notification_Time = global::IxbeBex.Resource.Style.TextAppearance_Compat_Notification_Time;
            global::AndroidUtilities.Resource.Style.TextAppearance_Compat_Notification_Time_Media = global::IxbeBex.Resource.Style.TextAppearance_Compat_Notification_Time_Media;
            global::AndroidUtilities.Resource.Style.TextAppearance_Compat_Notification_Title = global::IxbeBex.Resource.Style.TextAppearance_Compat_Notification_Title;
            global::AndroidUtilities.Resource.Style.TextAppearance_Compat_Notification_Title_Media = global::IxbeBex.Resource.Style.TextAppearance_Compat_Notification_Title_Media;
            global::AndroidUtilities.Resource.Style.Widget_Compat_NotificationActionContainer = global::IxbeBex.Resource.Style.Widget_Compat_NotificationActionContainer;
            global::AndroidUtilities.Resource.Style.Widget_Compat_NotificationActionText = global::IxbeBex.Resource.Style.Widget_Compat_NotificationActionText;
            global::AndroidUtilities.Resource.Styleable.FontFamily = global::IxbeBex.Resource.Styleable.FontFamily;
            global::AndroidUtilities.Resource.Styleable.FontFamilyFont = global::IxbeBex.Resource.Styleable.FontFamilyFont;
            global::AndroidUtilities.Resource.Styleable.FontFamilyFont_font = global::IxbeBex.Resource.Styleable.FontFamilyFont_font;
            global::AndroidUtilities.Resource.Styleable.FontFamilyFont_fontStyle = global::IxbeBex.Resource.Styleable.FontFamilyFont_fontStyle;
            global::AndroidUtilities.Resource.Styleable.FontFamilyFont_fontWeight = global::IxbeBex.Resource.Styleable.FontFamilyFont_fontWeight;
            global::AndroidUtilities.Resource.Styleable.FontFamily_fontProviderAuthority = global::IxbeBex.Resource.Styleable.FontFamily_fontProviderAuthority;
            global::AndroidUtilities.Resource.Styleable.FontFamily_fontProviderCerts = global::IxbeBex.Resource.Styleable.FontFamily_fontProviderCerts;
            global::AndroidUtilities.Resource.Styleable.FontFamily_fontProviderFetchStrategy = global::IxbeBex.Resource.Styleable.FontFamily_fontProviderFetchStrategy;
            global::AndroidUtilities.Resource.Styleable.FontFamily_fontProviderFetchTimeout = global::IxbeBex.Resource.Styleable.FontFamily_fontProviderFetchTimeout;
            global::AndroidUtilities.Resource.Styleable.FontFamily_fontProviderPackage = global::IxbeBex.Resource.Styleable.FontFamily_fontProviderPackage;
            global::AndroidUtilities.Resource.Styleable.FontFamily_fontProviderQuery = global::IxbeBex.Resource.Styleable.FontFamily_fontProviderQuery;
            global::SystemInformation.Resource.Integer.google_play_services_version = global::IxbeBex.Resource.Integer.google_play_services_version;
            global::SystemInformation.Resource.String.common_google_play_services_unknown_issue = global::IxbeBex.Resource.String.common_google_play_services_unknown_issue;
}
		
		public partial class Attribute
		{
			
			// aapt resource value: 0x7f010000
			public const int font = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int fontProviderAuthority = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int fontProviderCerts = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int fontProviderFetchStrategy = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int fontProviderFetchTimeout = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int fontProviderPackage = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int fontProviderQuery = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int fontStyle = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int fontWeight = 2130771976;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Boolean
		{
			
			// aapt resource value: 0x7f020000
			public const int abc_action_bar_embed_tabs = 2130837504;
			
			static Boolean()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean()
			{
			}
		}
		
		public partial class Color
		{
			
			// aapt resource value: 0x7f030000
			public const int appDetailsBackground = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int appDetailsNew = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int appDetailsSectionBackground = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int appDetailsSystem = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int appDetailsTitle = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int choiceheaderBackground = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int header = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int notification_action_color_filter = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int notification_icon_bg_color = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int notification_material_background_media_default_color = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int popupBorder = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int popupContent = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int popupContentBackground = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int popupHeadline = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int popupHeadlineBackground = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int primary_text_default_material_dark = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int ripple_material_light = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int searchbarBackground = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int secondary_text_default_material_dark = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int secondary_text_default_material_light = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int toolbarTitle = 2130903060;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}

        
        public partial class Dimension
		{
			
			// aapt resource value: 0x7f040000
			public const int compat_button_inset_horizontal_material = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int compat_button_inset_vertical_material = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int compat_button_padding_horizontal_material = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int compat_button_padding_vertical_material = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int compat_control_corner_material = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int notification_action_icon_size = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int notification_action_text_size = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int notification_big_circle_margin = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int notification_content_margin_start = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int notification_large_icon_height = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int notification_large_icon_width = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int notification_main_column_padding_top = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int notification_media_narrow_margin = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int notification_right_icon_size = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int notification_right_side_padding_top = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int notification_small_icon_background_padding = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int notification_small_icon_size_as_large = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int notification_subtext_size = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int notification_top_pad = 2130968594;
			
			// aapt resource value: 0x7f040013
			public const int notification_top_pad_large_text = 2130968595;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}

        public partial class Drawable
		{
			
			// aapt resource value: 0x7f050000
			public const int appengine_icon_adobeair = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int appengine_icon_andromo = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int appengine_icon_appcelerator = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int appengine_icon_cocos2dx = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int appengine_icon_codenameone = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int appengine_icon_cordova = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int appengine_icon_corona = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int appengine_icon_marmalade = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int appengine_icon_qt = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int appengine_icon_reactnative = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int appengine_icon_unity = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int appengine_icon_unreal = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int appengine_icon_xamarin = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int appengine_icon_yoyo = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int baseline_check_box_outline_blank_white_24 = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int baseline_check_box_white_24 = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int baseline_movie_note_white_48 = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int baseline_videocam_black_36 = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int baseline_volume_up_black_36 = 2131034130;
			
			// aapt resource value: 0x7f050013
			public const int cellular_black_36dp = 2131034131;
			
			// aapt resource value: 0x7f050014
			public const int datatable_appdivider_bottom_style = 2131034132;
			
			// aapt resource value: 0x7f050015
			public const int datatable_appdivider_top_style = 2131034133;
			
			// aapt resource value: 0x7f050016
			public const int datatable_divider_style = 2131034134;
			
			// aapt resource value: 0x7f050017
			public const int datatable_divider_style_red = 2131034135;
			
			// aapt resource value: 0x7f050018
			public const int framework_icon_acra = 2131034136;
			
			// aapt resource value: 0x7f050019
			public const int framework_icon_adcolony = 2131034137;
			
			// aapt resource value: 0x7f05001a
			public const int framework_icon_addapptr = 2131034138;
			
			// aapt resource value: 0x7f05001b
			public const int framework_icon_adjust = 2131034139;
			
			// aapt resource value: 0x7f05001c
			public const int framework_icon_admarvel = 2131034140;
			
			// aapt resource value: 0x7f05001d
			public const int framework_icon_admob = 2131034141;
			
			// aapt resource value: 0x7f05001e
			public const int framework_icon_adpopcorn = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public const int framework_icon_adstir = 2131034143;
			
			// aapt resource value: 0x7f050020
			public const int framework_icon_aerserv = 2131034144;
			
			// aapt resource value: 0x7f050021
			public const int framework_icon_allunite = 2131034145;
			
			// aapt resource value: 0x7f050022
			public const int framework_icon_amazonads = 2131034146;
			
			// aapt resource value: 0x7f050023
			public const int framework_icon_amazongamecircle = 2131034147;
			
			// aapt resource value: 0x7f050024
			public const int framework_icon_applift = 2131034148;
			
			// aapt resource value: 0x7f050025
			public const int framework_icon_applovin = 2131034149;
			
			// aapt resource value: 0x7f050026
			public const int framework_icon_appmonet = 2131034150;
			
			// aapt resource value: 0x7f050027
			public const int framework_icon_appnext = 2131034151;
			
			// aapt resource value: 0x7f050028
			public const int framework_icon_appnexus = 2131034152;
			
			// aapt resource value: 0x7f050029
			public const int framework_icon_appodeal = 2131034153;
			
			// aapt resource value: 0x7f05002a
			public const int framework_icon_appsflyer = 2131034154;
			
			// aapt resource value: 0x7f05002b
			public const int framework_icon_apptentive = 2131034155;
			
			// aapt resource value: 0x7f05002c
			public const int framework_icon_apteligent = 2131034156;
			
			// aapt resource value: 0x7f05002d
			public const int framework_icon_axonix = 2131034157;
			
			// aapt resource value: 0x7f05002e
			public const int framework_icon_braze = 2131034158;
			
			// aapt resource value: 0x7f05002f
			public const int framework_icon_bytedance = 2131034159;
			
			// aapt resource value: 0x7f050030
			public const int framework_icon_chartboost = 2131034160;
			
			// aapt resource value: 0x7f050031
			public const int framework_icon_clickky = 2131034161;
			
			// aapt resource value: 0x7f050032
			public const int framework_icon_crashlytics = 2131034162;
			
			// aapt resource value: 0x7f050033
			public const int framework_icon_everyplay = 2131034163;
			
			// aapt resource value: 0x7f050034
			public const int framework_icon_fabricio = 2131034164;
			
			// aapt resource value: 0x7f050035
			public const int framework_icon_facebook = 2131034165;
			
			// aapt resource value: 0x7f050036
			public const int framework_icon_firebase = 2131034166;
			
			// aapt resource value: 0x7f050037
			public const int framework_icon_flurry = 2131034167;
			
			// aapt resource value: 0x7f050038
			public const int framework_icon_fusepowered = 2131034168;
			
			// aapt resource value: 0x7f050039
			public const int framework_icon_fyber = 2131034169;
			
			// aapt resource value: 0x7f05003a
			public const int framework_icon_gameanalytics = 2131034170;
			
			// aapt resource value: 0x7f05003b
			public const int framework_icon_getsocial = 2131034171;
			
			// aapt resource value: 0x7f05003c
			public const int framework_icon_googleadsense = 2131034172;
			
			// aapt resource value: 0x7f05003d
			public const int framework_icon_googleanalytics = 2131034173;
			
			// aapt resource value: 0x7f05003e
			public const int framework_icon_googleappstore = 2131034174;
			
			// aapt resource value: 0x7f05003f
			public const int framework_icon_googleplayservices = 2131034175;
			
			// aapt resource value: 0x7f050040
			public const int framework_icon_helpshift = 2131034176;
			
			// aapt resource value: 0x7f050041
			public const int framework_icon_heyzap = 2131034177;
			
			// aapt resource value: 0x7f050042
			public const int framework_icon_hockeyapp = 2131034178;
			
			// aapt resource value: 0x7f050043
			public const int framework_icon_hyprmx = 2131034179;
			
			// aapt resource value: 0x7f050044
			public const int framework_icon_igaworks = 2131034180;
			
			// aapt resource value: 0x7f050045
			public const int framework_icon_inmobi = 2131034181;
			
			// aapt resource value: 0x7f050046
			public const int framework_icon_inneractive = 2131034182;
			
			// aapt resource value: 0x7f050047
			public const int framework_icon_instabug = 2131034183;
			
			// aapt resource value: 0x7f050048
			public const int framework_icon_iqzone = 2131034184;
			
			// aapt resource value: 0x7f050049
			public const int framework_icon_ironsource = 2131034185;
			
			// aapt resource value: 0x7f05004a
			public const int framework_icon_kahuna = 2131034186;
			
			// aapt resource value: 0x7f05004b
			public const int framework_icon_kakao = 2131034187;
			
			// aapt resource value: 0x7f05004c
			public const int framework_icon_kochava = 2131034188;
			
			// aapt resource value: 0x7f05004d
			public const int framework_icon_ktplay = 2131034189;
			
			// aapt resource value: 0x7f05004e
			public const int framework_icon_leadbolt = 2131034190;
			
			// aapt resource value: 0x7f05004f
			public const int framework_icon_leanplum = 2131034191;
			
			// aapt resource value: 0x7f050050
			public const int framework_icon_localytics = 2131034192;
			
			// aapt resource value: 0x7f050051
			public const int framework_icon_loopme = 2131034193;
			
			// aapt resource value: 0x7f050052
			public const int framework_icon_madvertise = 2131034194;
			
			// aapt resource value: 0x7f050053
			public const int framework_icon_maio = 2131034195;
			
			// aapt resource value: 0x7f050054
			public const int framework_icon_mediabrix = 2131034196;
			
			// aapt resource value: 0x7f050055
			public const int framework_icon_megacool = 2131034197;
			
			// aapt resource value: 0x7f050056
			public const int framework_icon_metaps = 2131034198;
			
			// aapt resource value: 0x7f050057
			public const int framework_icon_mintegral = 2131034199;
			
			// aapt resource value: 0x7f050058
			public const int framework_icon_mixpanel = 2131034200;
			
			// aapt resource value: 0x7f050059
			public const int framework_icon_mobfox = 2131034201;
			
			// aapt resource value: 0x7f05005a
			public const int framework_icon_mobileapptyracking = 2131034202;
			
			// aapt resource value: 0x7f05005b
			public const int framework_icon_mobvista = 2131034203;
			
			// aapt resource value: 0x7f05005c
			public const int framework_icon_mopub = 2131034204;
			
			// aapt resource value: 0x7f05005d
			public const int framework_icon_mytarget = 2131034205;
			
			// aapt resource value: 0x7f05005e
			public const int framework_icon_nativex = 2131034206;
			
			// aapt resource value: 0x7f05005f
			public const int framework_icon_nexage = 2131034207;
			
			// aapt resource value: 0x7f050060
			public const int framework_icon_ogury = 2131034208;
			
			// aapt resource value: 0x7f050061
			public const int framework_icon_okru = 2131034209;
			
			// aapt resource value: 0x7f050062
			public const int framework_icon_onebyaol = 2131034210;
			
			// aapt resource value: 0x7f050063
			public const int framework_icon_onesignal = 2131034211;
			
			// aapt resource value: 0x7f050064
			public const int framework_icon_openid = 2131034212;
			
			// aapt resource value: 0x7f050065
			public const int framework_icon_openx = 2131034213;
			
			// aapt resource value: 0x7f050066
			public const int framework_icon_realm = 2131034214;
			
			// aapt resource value: 0x7f050067
			public const int framework_icon_revmob = 2131034215;
			
			// aapt resource value: 0x7f050068
			public const int framework_icon_smaato = 2131034216;
			
			// aapt resource value: 0x7f050069
			public const int framework_icon_smartadserver = 2131034217;
			
			// aapt resource value: 0x7f05006a
			public const int framework_icon_sponsorpay = 2131034218;
			
			// aapt resource value: 0x7f05006b
			public const int framework_icon_startapp = 2131034219;
			
			// aapt resource value: 0x7f05006c
			public const int framework_icon_stripe = 2131034220;
			
			// aapt resource value: 0x7f05006d
			public const int framework_icon_supersonic = 2131034221;
			
			// aapt resource value: 0x7f05006e
			public const int framework_icon_swrve = 2131034222;
			
			// aapt resource value: 0x7f05006f
			public const int framework_icon_tapjoy = 2131034223;
			
			// aapt resource value: 0x7f050070
			public const int framework_icon_tenjin = 2131034224;
			
			// aapt resource value: 0x7f050071
			public const int framework_icon_tnkfactory = 2131034225;
			
			// aapt resource value: 0x7f050072
			public const int framework_icon_tune = 2131034226;
			
			// aapt resource value: 0x7f050073
			public const int framework_icon_twitter = 2131034227;
			
			// aapt resource value: 0x7f050074
			public const int framework_icon_unityads = 2131034228;
			
			// aapt resource value: 0x7f050075
			public const int framework_icon_upsight = 2131034229;
			
			// aapt resource value: 0x7f050076
			public const int framework_icon_urbanairship = 2131034230;
			
			// aapt resource value: 0x7f050077
			public const int framework_icon_valuepotion = 2131034231;
			
			// aapt resource value: 0x7f050078
			public const int framework_icon_vdopia = 2131034232;
			
			// aapt resource value: 0x7f050079
			public const int framework_icon_vk = 2131034233;
			
			// aapt resource value: 0x7f05007a
			public const int framework_icon_vungle = 2131034234;
			
			// aapt resource value: 0x7f05007b
			public const int framework_icon_yandex = 2131034235;
			
			// aapt resource value: 0x7f05007c
			public const int framework_icon_youappi = 2131034236;
			
			// aapt resource value: 0x7f05007d
			public const int framework_icon_zendesk = 2131034237;
			
			// aapt resource value: 0x7f05007e
			public const int gyroscope = 2131034238;
			
			// aapt resource value: 0x7f0500aa
			public const int icon_toolbarv2 = 2131034282;
			
			// aapt resource value: 0x7f05007f
			public const int ic_ac_unit_black_36dp = 2131034239;
			
			// aapt resource value: 0x7f050080
			public const int ic_ac_unit_white_48dp = 2131034240;
			
			// aapt resource value: 0x7f050081
			public const int ic_android_white_48dp = 2131034241;
			
			// aapt resource value: 0x7f050082
			public const int ic_apps_white_48dp = 2131034242;
			
			// aapt resource value: 0x7f050083
			public const int ic_baseline_insert_drive_file_black_36dp = 2131034243;
			
			// aapt resource value: 0x7f050084
			public const int ic_baseline_insert_drive_file_white_48dp = 2131034244;
			
			// aapt resource value: 0x7f050085
			public const int ic_battery_charging_full_white_48dp = 2131034245;
			
			// aapt resource value: 0x7f050086
			public const int ic_bluetooth_black_36dp = 2131034246;
			
			// aapt resource value: 0x7f050087
			public const int ic_camera_alt_white_48dp = 2131034247;
			
			// aapt resource value: 0x7f050088
			public const int ic_clear_white_24dp = 2131034248;
			
			// aapt resource value: 0x7f050089
			public const int ic_clipboard_white_48dp = 2131034249;
			
			// aapt resource value: 0x7f05008a
			public const int ic_delete_forever_white_48dp = 2131034250;
			
			// aapt resource value: 0x7f05008b
			public const int ic_directions_walk_black_36dp = 2131034251;
			
			// aapt resource value: 0x7f05008c
			public const int ic_explore_black_36dp = 2131034252;
			
			// aapt resource value: 0x7f05008d
			public const int ic_favorite_black_36dp = 2131034253;
			
			// aapt resource value: 0x7f05008e
			public const int ic_folder_black_36dp = 2131034254;
			
			// aapt resource value: 0x7f05008f
			public const int ic_folder_black_48dp = 2131034255;
			
			// aapt resource value: 0x7f050090
			public const int ic_folder_white_36dp = 2131034256;
			
			// aapt resource value: 0x7f050091
			public const int ic_folder_white_48dp = 2131034257;
			
			// aapt resource value: 0x7f050092
			public const int ic_memory_white_48dp = 2131034258;
			
			// aapt resource value: 0x7f050093
			public const int ic_opacity_black_36dp = 2131034259;
			
			// aapt resource value: 0x7f050094
			public const int ic_perm_device_information_white_48dp = 2131034260;
			
			// aapt resource value: 0x7f050095
			public const int ic_photo_camera_black_36dp = 2131034261;
			
			// aapt resource value: 0x7f050096
			public const int ic_photo_camera_white_48dp = 2131034262;
			
			// aapt resource value: 0x7f050097
			public const int ic_play_circle_filled_white_48dp = 2131034263;
			
			// aapt resource value: 0x7f050098
			public const int ic_public_black_36dp = 2131034264;
			
			// aapt resource value: 0x7f050099
			public const int ic_refresh_white_24dp = 2131034265;
			
			// aapt resource value: 0x7f05009a
			public const int ic_screen_rotation_black_36dp = 2131034266;
			
			// aapt resource value: 0x7f05009b
			public const int ic_search_white_18dp = 2131034267;
			
			// aapt resource value: 0x7f05009c
			public const int ic_search_white_24dp = 2131034268;
			
			// aapt resource value: 0x7f05009d
			public const int ic_settings_applications_black_24dp = 2131034269;
			
			// aapt resource value: 0x7f05009e
			public const int ic_settings_white_48dp = 2131034270;
			
			// aapt resource value: 0x7f05009f
			public const int ic_track_changes_black_24dp = 2131034271;
			
			// aapt resource value: 0x7f0500a0
			public const int ic_track_changes_black_36dp = 2131034272;
			
			// aapt resource value: 0x7f0500a1
			public const int ic_track_changes_black_48dp = 2131034273;
			
			// aapt resource value: 0x7f0500a2
			public const int ic_track_changes_white_48dp = 2131034274;
			
			// aapt resource value: 0x7f0500a3
			public const int ic_transfer_within_a_station_black_36dp = 2131034275;
			
			// aapt resource value: 0x7f0500a4
			public const int ic_wb_sunny_black_36dp = 2131034276;
			
			// aapt resource value: 0x7f0500a5
			public const int ic_wb_sunny_white_48dp = 2131034277;
			
			// aapt resource value: 0x7f0500a6
			public const int ic_wifi_black_36dp = 2131034278;
			
			// aapt resource value: 0x7f0500a7
			public const int ic_wifi_tethering_white_48dp = 2131034279;
			
			// aapt resource value: 0x7f0500a8
			public const int ic_wifi_white_36dp = 2131034280;
			
			// aapt resource value: 0x7f0500a9
			public const int ic_wifi_white_48dp = 2131034281;
			
			// aapt resource value: 0x7f0500ab
			public const int internet_black_36dp = 2131034283;
			
			// aapt resource value: 0x7f0500ac
			public const int labelbox_selected_style = 2131034284;
			
			// aapt resource value: 0x7f0500ad
			public const int labelbox_style = 2131034285;
			
			// aapt resource value: 0x7f0500ae
			public const int magnet = 2131034286;
			
			// aapt resource value: 0x7f0500af
			public const int manifest_48dp = 2131034287;
			
			// aapt resource value: 0x7f0500b0
			public const int notification_action_background = 2131034288;
			
			// aapt resource value: 0x7f0500b1
			public const int notification_bg = 2131034289;
			
			// aapt resource value: 0x7f0500b2
			public const int notification_bg_low = 2131034290;
			
			// aapt resource value: 0x7f0500b3
			public const int notification_bg_low_normal = 2131034291;
			
			// aapt resource value: 0x7f0500b4
			public const int notification_bg_low_pressed = 2131034292;
			
			// aapt resource value: 0x7f0500b5
			public const int notification_bg_normal = 2131034293;
			
			// aapt resource value: 0x7f0500b6
			public const int notification_bg_normal_pressed = 2131034294;
			
			// aapt resource value: 0x7f0500b7
			public const int notification_icon_background = 2131034295;
			
			// aapt resource value: 0x7f0500b8
			public const int notification_template_icon_bg = 2131034296;
			
			// aapt resource value: 0x7f0500b9
			public const int notification_template_icon_low_bg = 2131034297;
			
			// aapt resource value: 0x7f0500ba
			public const int notification_tile_bg = 2131034298;
			
			// aapt resource value: 0x7f0500bb
			public const int notify_panel_notification_icon_bg = 2131034299;
			
			// aapt resource value: 0x7f0500bc
			public const int playstore_icon = 2131034300;
			
			// aapt resource value: 0x7f0500bd
			public const int proximity = 2131034301;
			
			// aapt resource value: 0x7f0500be
			public const int speedometer = 2131034302;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f060000
			public const int action0 = 2131099648;
			
			// aapt resource value: 0x7f060005
			public const int actions = 2131099653;
			
			// aapt resource value: 0x7f060001
			public const int action_container = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int action_divider = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int action_image = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int action_text = 2131099652;
			
			// aapt resource value: 0x7f060006
			public const int @async = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int blocking = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int bottom_toolbar = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int cancel_action = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int chronometer = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public const int end_padder = 2131099659;
			
			// aapt resource value: 0x7f06000c
			public const int forever = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public const int icon = 2131099661;
			
			// aapt resource value: 0x7f06000e
			public const int icon_group = 2131099662;
			
			// aapt resource value: 0x7f06000f
			public const int info = 2131099663;
			
			// aapt resource value: 0x7f060010
			public const int italic = 2131099664;
			
			// aapt resource value: 0x7f060011
			public const int line1 = 2131099665;
			
			// aapt resource value: 0x7f060012
			public const int line3 = 2131099666;
			
			// aapt resource value: 0x7f060013
			public const int loadingTextView = 2131099667;
			
			// aapt resource value: 0x7f060014
			public const int media_actions = 2131099668;
			
			// aapt resource value: 0x7f060015
			public const int menu_about = 2131099669;
			
			// aapt resource value: 0x7f060016
			public const int menu_export = 2131099670;
			
			// aapt resource value: 0x7f060017
			public const int menu_group_about = 2131099671;
			
			// aapt resource value: 0x7f060018
			public const int menu_group_tabs = 2131099672;
			
			// aapt resource value: 0x7f060019
			public const int menu_group_utilities = 2131099673;
			
			// aapt resource value: 0x7f06001a
			public const int menu_refresh = 2131099674;
			
			// aapt resource value: 0x7f06001b
			public const int menu_tab_apps = 2131099675;
			
			// aapt resource value: 0x7f06001c
			public const int menu_tab_battery = 2131099676;
			
			// aapt resource value: 0x7f06001d
			public const int menu_tab_cameras = 2131099677;
			
			// aapt resource value: 0x7f06001e
			public const int menu_tab_codecs = 2131099678;
			
			// aapt resource value: 0x7f06001f
			public const int menu_tab_cpu = 2131099679;
			
			// aapt resource value: 0x7f060020
			public const int menu_tab_device = 2131099680;
			
			// aapt resource value: 0x7f060021
			public const int menu_tab_directories_and_files = 2131099681;
			
			// aapt resource value: 0x7f060022
			public const int menu_tab_network = 2131099682;
			
			// aapt resource value: 0x7f060023
			public const int menu_tab_sensors = 2131099683;
			
			// aapt resource value: 0x7f060024
			public const int menu_tab_system = 2131099684;
			
			// aapt resource value: 0x7f060025
			public const int menu_tab_thermal = 2131099685;
			
			// aapt resource value: 0x7f060026
			public const int normal = 2131099686;
			
			// aapt resource value: 0x7f060027
			public const int notification_background = 2131099687;
			
			// aapt resource value: 0x7f060028
			public const int notification_main_column = 2131099688;
			
			// aapt resource value: 0x7f060029
			public const int notification_main_column_container = 2131099689;
			
			// aapt resource value: 0x7f06002a
			public const int popupwindow_btn_close = 2131099690;
			
			// aapt resource value: 0x7f06002b
			public const int popupwindow_text_content = 2131099691;
			
			// aapt resource value: 0x7f06002c
			public const int popupwindow_text_headline = 2131099692;
			
			// aapt resource value: 0x7f06002d
			public const int right_icon = 2131099693;
			
			// aapt resource value: 0x7f06002e
			public const int right_side = 2131099694;
			
			// aapt resource value: 0x7f06002f
			public const int status_bar_latest_event_content = 2131099695;
			
			// aapt resource value: 0x7f060030
			public const int tag_transition_group = 2131099696;
			
			// aapt resource value: 0x7f060031
			public const int text = 2131099697;
			
			// aapt resource value: 0x7f060032
			public const int text2 = 2131099698;
			
			// aapt resource value: 0x7f060033
			public const int time = 2131099699;
			
			// aapt resource value: 0x7f060034
			public const int title = 2131099700;
			
			// aapt resource value: 0x7f060035
			public const int toolbar = 2131099701;
			
			// aapt resource value: 0x7f060036
			public const int topmenu_tab_apps = 2131099702;
			
			// aapt resource value: 0x7f060037
			public const int topmenu_tab_battery = 2131099703;
			
			// aapt resource value: 0x7f060038
			public const int topmenu_tab_cameras = 2131099704;
			
			// aapt resource value: 0x7f060039
			public const int topmenu_tab_codecs = 2131099705;
			
			// aapt resource value: 0x7f06003a
			public const int topmenu_tab_cpu = 2131099706;
			
			// aapt resource value: 0x7f06003b
			public const int topmenu_tab_device = 2131099707;
			
			// aapt resource value: 0x7f06003c
			public const int topmenu_tab_directories_and_files = 2131099708;
			
			// aapt resource value: 0x7f06003d
			public const int topmenu_tab_network = 2131099709;
			
			// aapt resource value: 0x7f06003e
			public const int topmenu_tab_sensors = 2131099710;
			
			// aapt resource value: 0x7f06003f
			public const int topmenu_tab_system = 2131099711;
			
			// aapt resource value: 0x7f060040
			public const int topmenu_tab_thermal = 2131099712;
			
			// aapt resource value: 0x7f060041
			public const int viewpager = 2131099713;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			
			// aapt resource value: 0x7f070000
			public const int cancel_button_image_alpha = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int google_play_services_version = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int status_bar_notification_info_maxnum = 2131165186;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f080000
			public const int Main = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int notification_action = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int notification_action_tombstone = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int notification_media_action = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int notification_media_cancel_action = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int notification_template_big_media = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int notification_template_big_media_custom = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int notification_template_big_media_narrow = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int notification_template_big_media_narrow_custom = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int notification_template_custom_big = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int notification_template_icon_group = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int notification_template_lines_media = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int notification_template_media = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int notification_template_media_custom = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int notification_template_part_chronometer = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int notification_template_part_time = 2131230735;
			
			// aapt resource value: 0x7f080010
			public const int popup_window = 2131230736;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			// aapt resource value: 0x7f090000
			public const int bottom_menus = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int top_menus = 2131296257;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class Mipmap
		{
			
			// aapt resource value: 0x7f0a0000
			public const int iconv2 = 2131361792;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public partial class Raw
		{
			
			// aapt resource value: 0x7f0b0000
			public const int baseline_volume_up_black_36 = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int cellular_black_36dp = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int export_logo = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int ic_baseline_insert_drive_file_black_36dp = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int ic_bluetooth_black_36dp = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int ic_folder_black_36dp = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int ic_photo_camera_black_36dp = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int ic_wifi_black_36dp = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int internet_black_36dp = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public const int baseline_videocam_black_36 = 2131427337;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f0c0000
			public const int about = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int about_message = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int about_title = 2131492866;
			
			// aapt resource value: 0x7f0c0003
			public const int app_name = 2131492867;
			
			// aapt resource value: 0x7f0c0004
			public const int common_google_play_services_unknown_issue = 2131492868;
			
			// aapt resource value: 0x7f0c0005
			public const int export = 2131492869;
			
			// aapt resource value: 0x7f0c0006
			public const int export_document_title = 2131492870;
			
			// aapt resource value: 0x7f0c0007
			public const int export_status_calculating = 2131492871;
			
			// aapt resource value: 0x7f0c0008
			public const int export_status_creating = 2131492872;
			
			// aapt resource value: 0x7f0c0009
			public const int export_status_creating_tab = 2131492873;
			
			// aapt resource value: 0x7f0c000a
			public const int export_status_loadingapps = 2131492874;
			
			// aapt resource value: 0x7f0c000b
			public const int export_status_preparing = 2131492875;
			
			// aapt resource value: 0x7f0c000c
			public const int export_subject = 2131492876;
			
			// aapt resource value: 0x7f0c000d
			public const int export_tab = 2131492877;
			
			// aapt resource value: 0x7f0c000e
			public const int exporting_text = 2131492878;
			
			// aapt resource value: 0x7f0c000f
			public const int file_content_loading = 2131492879;
			
			// aapt resource value: 0x7f0c0010
			public const int file_copied_to_clipboard = 2131492880;
			
			// aapt resource value: 0x7f0c0011
			public const int file_not_found = 2131492881;
			
			// aapt resource value: 0x7f0c0012
			public const int fileprovider_authority = 2131492882;
			
			// aapt resource value: 0x7f0c0013
			public const int loading_text = 2131492883;
			
			// aapt resource value: 0x7f0c0014
			public const int permissiondenied_message = 2131492884;
			
			// aapt resource value: 0x7f0c0015
			public const int permissiondenied_title = 2131492885;
			
			// aapt resource value: 0x7f0c0016
			public const int permissionrationale_message = 2131492886;
			
			// aapt resource value: 0x7f0c0017
			public const int permissionrationale_title = 2131492887;
			
			// aapt resource value: 0x7f0c0018
			public const int refresh = 2131492888;
			
			// aapt resource value: 0x7f0c0019
			public const int status_bar_notification_info_overflow = 2131492889;
			
			// aapt resource value: 0x7f0c001a
			public const int tab_checkbox_label_apps = 2131492890;
			
			// aapt resource value: 0x7f0c001b
			public const int tab_title_apps = 2131492891;
			
			// aapt resource value: 0x7f0c001c
			public const int tab_title_battery = 2131492892;
			
			// aapt resource value: 0x7f0c001d
			public const int tab_title_cameras = 2131492893;
			
			// aapt resource value: 0x7f0c001e
			public const int tab_title_codecs = 2131492894;
			
			// aapt resource value: 0x7f0c001f
			public const int tab_title_cpu = 2131492895;
			
			// aapt resource value: 0x7f0c0020
			public const int tab_title_device = 2131492896;
			
			// aapt resource value: 0x7f0c0021
			public const int tab_title_directories_and_files = 2131492897;
			
			// aapt resource value: 0x7f0c0022
			public const int tab_title_network = 2131492898;
			
			// aapt resource value: 0x7f0c0023
			public const int tab_title_sensors = 2131492899;
			
			// aapt resource value: 0x7f0c0024
			public const int tab_title_system = 2131492900;
			
			// aapt resource value: 0x7f0c0025
			public const int tab_title_thermal = 2131492901;
			
			// aapt resource value: 0x7f0c0026
			public const int text_copied_to_clipboard = 2131492902;
			
			// aapt resource value: 0x7f0c0027
			public const int NO = 2131492903;
			
			// aapt resource value: 0x7f0c0028
			public const int YES = 2131492904;
			
			// aapt resource value: 0x7f0c0029
			public const int content = 2131492905;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f0d0000
			public const int MyTheme = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int TextAppearance_Compat_Notification = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int TextAppearance_Compat_Notification_Info = 2131558402;
			
			// aapt resource value: 0x7f0d0003
			public const int TextAppearance_Compat_Notification_Info_Media = 2131558403;
			
			// aapt resource value: 0x7f0d0004
			public const int TextAppearance_Compat_Notification_Line2 = 2131558404;
			
			// aapt resource value: 0x7f0d0005
			public const int TextAppearance_Compat_Notification_Line2_Media = 2131558405;
			
			// aapt resource value: 0x7f0d0006
			public const int TextAppearance_Compat_Notification_Media = 2131558406;
			
			// aapt resource value: 0x7f0d0007
			public const int TextAppearance_Compat_Notification_Time = 2131558407;
			
			// aapt resource value: 0x7f0d0008
			public const int TextAppearance_Compat_Notification_Time_Media = 2131558408;
			
			// aapt resource value: 0x7f0d0009
			public const int TextAppearance_Compat_Notification_Title = 2131558409;
			
			// aapt resource value: 0x7f0d000a
			public const int TextAppearance_Compat_Notification_Title_Media = 2131558410;
			
			// aapt resource value: 0x7f0d000b
			public const int Widget_Compat_NotificationActionContainer = 2131558411;
			
			// aapt resource value: 0x7f0d000c
			public const int Widget_Compat_NotificationActionText = 2131558412;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Styleable
		{
			
			// aapt resource value: { 0x7F010001, 0x7F010002, 0x7F010003, 0x7F010004, 0x7F010005,
			// 0x7F010006 }
			public static int[] FontFamily = new int[] {
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974};
			
			// aapt resource value: { 0x1010532, 0x1010533, 0x101053f, 0x7F010000, 0x7F010007, 0x7F010008
			// }
			public static int[] FontFamilyFont = new int[] {
					16844082,
					16844083,
					16844095,
					2130771968,
					2130771975,
					2130771976};
			
			// aapt resource value: 0
			public const int FontFamilyFont_android_font = 0;
			
			// aapt resource value: 2
			public const int FontFamilyFont_android_fontStyle = 2;
			
			// aapt resource value: 1
			public const int FontFamilyFont_android_fontWeight = 1;
			
			// aapt resource value: 3
			public const int FontFamilyFont_font = 3;
			
			// aapt resource value: 4
			public const int FontFamilyFont_fontStyle = 4;
			
			// aapt resource value: 5
			public const int FontFamilyFont_fontWeight = 5;
			
			// aapt resource value: 0
			public const int FontFamily_fontProviderAuthority = 0;
			
			// aapt resource value: 1
			public const int FontFamily_fontProviderCerts = 1;
			
			// aapt resource value: 2
			public const int FontFamily_fontProviderFetchStrategy = 2;
			
			// aapt resource value: 3
			public const int FontFamily_fontProviderFetchTimeout = 3;
			
			// aapt resource value: 4
			public const int FontFamily_fontProviderPackage = 4;
			
			// aapt resource value: 5
			public const int FontFamily_fontProviderQuery = 5;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
		
		public partial class Xml
		{
			
			// aapt resource value: 0x7f0f0000
			public const int file_paths = 2131689472;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}
	}
}
#pragma warning restore 1591
