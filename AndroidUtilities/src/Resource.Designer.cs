#pragma warning disable 1591

namespace AndroidUtilities
{
[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.3.3.31")]
public class Resource {
    static Resource() {
        global::Android.Runtime.ResourceIdManager.UpdateIdValues();
    }
    public class Attribute {
        // aapt resource value: 0x7f030000
        public static int adSize = 2130771968;

        // aapt resource value: 0x7f030001
        public static int adSizes = 2130771969;

        // aapt resource value: 0x7f030002
        public static int adUnitId = 2130771970;

        // aapt resource value: 0x7f030003
        public static int buttonSize = 2130771971;

        // aapt resource value: 0x7f030004
        public static int circleCrop = 2130771972;

        // aapt resource value: 0x7f030005
        public static int colorScheme = 2130771973;

        // aapt resource value: 0x7f030006
        public static int font = 2130771974;

        // aapt resource value: 0x7f030007
        public static int fontProviderAuthority = 2130771975;

        // aapt resource value: 0x7f030008
        public static int fontProviderCerts = 2130771976;

        // aapt resource value: 0x7f030009
        public static int fontProviderFetchStrategy = 2130771977;

        // aapt resource value: 0x7f03000a
        public static int fontProviderFetchTimeout = 2130771978;

        // aapt resource value: 0x7f03000b
        public static int fontProviderPackage = 2130771979;

        // aapt resource value: 0x7f03000c
        public static int fontProviderQuery = 2130771980;

        // aapt resource value: 0x7f03000d
        public static int fontStyle = 2130771981;

        // aapt resource value: 0x7f03000e
        public static int fontWeight = 2130771982;

        // aapt resource value: 0x7f03000f
        public static int imageAspectRatio = 2130771983;

        // aapt resource value: 0x7f030010
        public static int imageAspectRatioAdjust = 2130771984;

        // aapt resource value: 0x7f030011
        public static int scopeUris = 2130771985;
        
        static Attribute() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
    
    public class Boolean {
        // aapt resource value: 0x7f040000
        public static int abc_action_bar_embed_tabs = 2130837504;
        
        static Boolean() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
    
    public class Color {
        // aapt resource value: 0x7f050000
        public static int common_google_signin_btn_text_dark = 2130903040;

        // aapt resource value: 0x7f050001
        public static int common_google_signin_btn_text_dark_default = 2130903041;

        // aapt resource value: 0x7f050002
        public static int common_google_signin_btn_text_dark_disabled = 2130903042;

        // aapt resource value: 0x7f050003
        public static int common_google_signin_btn_text_dark_focused = 2130903043;

        // aapt resource value: 0x7f050004
        public static int common_google_signin_btn_text_dark_pressed = 2130903044;

        // aapt resource value: 0x7f050005
        public static int common_google_signin_btn_text_light = 2130903045;

        // aapt resource value: 0x7f050006
        public static int common_google_signin_btn_text_light_default = 2130903046;

        // aapt resource value: 0x7f050007
        public static int common_google_signin_btn_text_light_disabled = 2130903047;

        // aapt resource value: 0x7f050008
        public static int common_google_signin_btn_text_light_focused = 2130903048;

        // aapt resource value: 0x7f050009
        public static int common_google_signin_btn_text_light_pressed = 2130903049;

        // aapt resource value: 0x7f05000a
        public static int common_google_signin_btn_tint = 2130903050;

        // aapt resource value: 0x7f05000b
        public static int notification_action_color_filter = 2130903051;

        // aapt resource value: 0x7f05000c
        public static int notification_icon_bg_color = 2130903052;

        // aapt resource value: 0x7f05000d
        public static int notification_material_background_media_default_color = 2130903053;

        // aapt resource value: 0x7f05000e
        public static int primary_text_default_material_dark = 2130903054;

        // aapt resource value: 0x7f05000f
        public static int ripple_material_light = 2130903055;

        // aapt resource value: 0x7f050010
        public static int secondary_text_default_material_dark = 2130903056;

        // aapt resource value: 0x7f050011
        public static int secondary_text_default_material_light = 2130903057;
        
        static Color() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
    
    public class Dimension {
        // aapt resource value: 0x7f060000
        public static int compat_button_inset_horizontal_material = 2130968576;

        // aapt resource value: 0x7f060001
        public static int compat_button_inset_vertical_material = 2130968577;

        // aapt resource value: 0x7f060002
        public static int compat_button_padding_horizontal_material = 2130968578;

        // aapt resource value: 0x7f060003
        public static int compat_button_padding_vertical_material = 2130968579;

        // aapt resource value: 0x7f060004
        public static int compat_control_corner_material = 2130968580;

        // aapt resource value: 0x7f060005
        public static int notification_action_icon_size = 2130968581;

        // aapt resource value: 0x7f060006
        public static int notification_action_text_size = 2130968582;

        // aapt resource value: 0x7f060007
        public static int notification_big_circle_margin = 2130968583;

        // aapt resource value: 0x7f060008
        public static int notification_content_margin_start = 2130968584;

        // aapt resource value: 0x7f060009
        public static int notification_large_icon_height = 2130968585;

        // aapt resource value: 0x7f06000a
        public static int notification_large_icon_width = 2130968586;

        // aapt resource value: 0x7f06000b
        public static int notification_main_column_padding_top = 2130968587;

        // aapt resource value: 0x7f06000c
        public static int notification_media_narrow_margin = 2130968588;

        // aapt resource value: 0x7f06000d
        public static int notification_right_icon_size = 2130968589;

        // aapt resource value: 0x7f06000e
        public static int notification_right_side_padding_top = 2130968590;

        // aapt resource value: 0x7f06000f
        public static int notification_small_icon_background_padding = 2130968591;

        // aapt resource value: 0x7f060010
        public static int notification_small_icon_size_as_large = 2130968592;

        // aapt resource value: 0x7f060011
        public static int notification_subtext_size = 2130968593;

        // aapt resource value: 0x7f060012
        public static int notification_top_pad = 2130968594;

        // aapt resource value: 0x7f060013
        public static int notification_top_pad_large_text = 2130968595;
        
        static Dimension() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
    
    public class Drawable {
        // aapt resource value: 0x7f070000
        public static int common_full_open_on_phone = 2131034112;

        // aapt resource value: 0x7f070001
        public static int common_google_signin_btn_icon_dark = 2131034113;

        // aapt resource value: 0x7f070002
        public static int common_google_signin_btn_icon_dark_focused = 2131034114;

        // aapt resource value: 0x7f070003
        public static int common_google_signin_btn_icon_dark_normal = 2131034115;

        // aapt resource value: 0x7f070004
        public static int common_google_signin_btn_icon_dark_normal_background = 2131034116;

        // aapt resource value: 0x7f070005
        public static int common_google_signin_btn_icon_disabled = 2131034117;

        // aapt resource value: 0x7f070006
        public static int common_google_signin_btn_icon_light = 2131034118;

        // aapt resource value: 0x7f070007
        public static int common_google_signin_btn_icon_light_focused = 2131034119;

        // aapt resource value: 0x7f070008
        public static int common_google_signin_btn_icon_light_normal = 2131034120;

        // aapt resource value: 0x7f070009
        public static int common_google_signin_btn_icon_light_normal_background = 2131034121;

        // aapt resource value: 0x7f07000a
        public static int common_google_signin_btn_text_dark = 2131034122;

        // aapt resource value: 0x7f07000b
        public static int common_google_signin_btn_text_dark_focused = 2131034123;

        // aapt resource value: 0x7f07000c
        public static int common_google_signin_btn_text_dark_normal = 2131034124;

        // aapt resource value: 0x7f07000d
        public static int common_google_signin_btn_text_dark_normal_background = 2131034125;

        // aapt resource value: 0x7f07000e
        public static int common_google_signin_btn_text_disabled = 2131034126;

        // aapt resource value: 0x7f07000f
        public static int common_google_signin_btn_text_light = 2131034127;

        // aapt resource value: 0x7f070010
        public static int common_google_signin_btn_text_light_focused = 2131034128;

        // aapt resource value: 0x7f070011
        public static int common_google_signin_btn_text_light_normal = 2131034129;

        // aapt resource value: 0x7f070012
        public static int common_google_signin_btn_text_light_normal_background = 2131034130;

        // aapt resource value: 0x7f070013
        public static int googleg_disabled_color_18 = 2131034131;

        // aapt resource value: 0x7f070014
        public static int googleg_standard_color_18 = 2131034132;

        // aapt resource value: 0x7f070015
        public static int notification_action_background = 2131034133;

        // aapt resource value: 0x7f070016
        public static int notification_bg = 2131034134;

        // aapt resource value: 0x7f070017
        public static int notification_bg_low = 2131034135;

        // aapt resource value: 0x7f070018
        public static int notification_bg_low_normal = 2131034136;

        // aapt resource value: 0x7f070019
        public static int notification_bg_low_pressed = 2131034137;

        // aapt resource value: 0x7f07001a
        public static int notification_bg_normal = 2131034138;

        // aapt resource value: 0x7f07001b
        public static int notification_bg_normal_pressed = 2131034139;

        // aapt resource value: 0x7f07001c
        public static int notification_icon_background = 2131034140;

        // aapt resource value: 0x7f07001d
        public static int notification_template_icon_bg = 2131034141;

        // aapt resource value: 0x7f07001e
        public static int notification_template_icon_low_bg = 2131034142;

        // aapt resource value: 0x7f07001f
        public static int notification_tile_bg = 2131034143;

        // aapt resource value: 0x7f070020
        public static int notify_panel_notification_icon_bg = 2131034144;
        
        static Drawable() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
    
    public class Id {
        // aapt resource value: 0x7f080000
        public static int action0 = 2131099648;

        // aapt resource value: 0x7f080001
        public static int action_container = 2131099649;

        // aapt resource value: 0x7f080002
        public static int action_divider = 2131099650;

        // aapt resource value: 0x7f080003
        public static int action_image = 2131099651;

        // aapt resource value: 0x7f080004
        public static int action_text = 2131099652;

        // aapt resource value: 0x7f080005
        public static int actions = 2131099653;

        // aapt resource value: 0x7f080006
        public static int adjust_height = 2131099654;

        // aapt resource value: 0x7f080007
        public static int adjust_width = 2131099655;

        // aapt resource value: 0x7f080008
        public static int @async = 2131099656;

        // aapt resource value: 0x7f080009
        public static int auto = 2131099657;

        // aapt resource value: 0x7f08000a
        public static int blocking = 2131099658;

        // aapt resource value: 0x7f08000b
        public static int cancel_action = 2131099659;

        // aapt resource value: 0x7f08000c
        public static int chronometer = 2131099660;

        // aapt resource value: 0x7f08000d
        public static int dark = 2131099661;

        // aapt resource value: 0x7f08000e
        public static int end_padder = 2131099662;

        // aapt resource value: 0x7f08000f
        public static int forever = 2131099663;

        // aapt resource value: 0x7f080010
        public static int icon = 2131099664;

        // aapt resource value: 0x7f080011
        public static int icon_group = 2131099665;

        // aapt resource value: 0x7f080012
        public static int icon_only = 2131099666;

        // aapt resource value: 0x7f080013
        public static int info = 2131099667;

        // aapt resource value: 0x7f080014
        public static int italic = 2131099668;

        // aapt resource value: 0x7f080015
        public static int light = 2131099669;

        // aapt resource value: 0x7f080016
        public static int line1 = 2131099670;

        // aapt resource value: 0x7f080017
        public static int line3 = 2131099671;

        // aapt resource value: 0x7f080018
        public static int media_actions = 2131099672;

        // aapt resource value: 0x7f080019
        public static int none = 2131099673;

        // aapt resource value: 0x7f08001a
        public static int normal = 2131099674;

        // aapt resource value: 0x7f08001b
        public static int notification_background = 2131099675;

        // aapt resource value: 0x7f08001c
        public static int notification_main_column = 2131099676;

        // aapt resource value: 0x7f08001d
        public static int notification_main_column_container = 2131099677;

        // aapt resource value: 0x7f08001e
        public static int right_icon = 2131099678;

        // aapt resource value: 0x7f08001f
        public static int right_side = 2131099679;

        // aapt resource value: 0x7f080020
        public static int standard = 2131099680;

        // aapt resource value: 0x7f080021
        public static int status_bar_latest_event_content = 2131099681;

        // aapt resource value: 0x7f080022
        public static int text = 2131099682;

        // aapt resource value: 0x7f080023
        public static int text2 = 2131099683;

        // aapt resource value: 0x7f080024
        public static int time = 2131099684;

        // aapt resource value: 0x7f080025
        public static int title = 2131099685;

        // aapt resource value: 0x7f080026
        public static int wide = 2131099686;
        
        static Id() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
    
    public class Integer {
        // aapt resource value: 0x7f090000
        public static int cancel_button_image_alpha = 2131165184;

        // aapt resource value: 0x7f090001
        public static int google_play_services_version = 2131165185;

        // aapt resource value: 0x7f090002
        public static int status_bar_notification_info_maxnum = 2131165186;
        
        static Integer() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
    
    public class Layout {
        // aapt resource value: 0x7f0a0000
        public static int notification_action = 2131230720;

        // aapt resource value: 0x7f0a0001
        public static int notification_action_tombstone = 2131230721;

        // aapt resource value: 0x7f0a0002
        public static int notification_media_action = 2131230722;

        // aapt resource value: 0x7f0a0003
        public static int notification_media_cancel_action = 2131230723;

        // aapt resource value: 0x7f0a0004
        public static int notification_template_big_media = 2131230724;

        // aapt resource value: 0x7f0a0005
        public static int notification_template_big_media_custom = 2131230725;

        // aapt resource value: 0x7f0a0006
        public static int notification_template_big_media_narrow = 2131230726;

        // aapt resource value: 0x7f0a0007
        public static int notification_template_big_media_narrow_custom = 2131230727;

        // aapt resource value: 0x7f0a0008
        public static int notification_template_custom_big = 2131230728;

        // aapt resource value: 0x7f0a0009
        public static int notification_template_icon_group = 2131230729;

        // aapt resource value: 0x7f0a000a
        public static int notification_template_lines_media = 2131230730;

        // aapt resource value: 0x7f0a000b
        public static int notification_template_media = 2131230731;

        // aapt resource value: 0x7f0a000c
        public static int notification_template_media_custom = 2131230732;

        // aapt resource value: 0x7f0a000d
        public static int notification_template_part_chronometer = 2131230733;

        // aapt resource value: 0x7f0a000e
        public static int notification_template_part_time = 2131230734;
        
        static Layout() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
    
    public class String {
        // aapt resource value: 0x7f0b0000
        public static int common_google_play_services_enable_button = 2131296256;

        // aapt resource value: 0x7f0b0001
        public static int common_google_play_services_enable_text = 2131296257;

        // aapt resource value: 0x7f0b0002
        public static int common_google_play_services_enable_title = 2131296258;

        // aapt resource value: 0x7f0b0003
        public static int common_google_play_services_install_button = 2131296259;

        // aapt resource value: 0x7f0b0004
        public static int common_google_play_services_install_text = 2131296260;

        // aapt resource value: 0x7f0b0005
        public static int common_google_play_services_install_title = 2131296261;

        // aapt resource value: 0x7f0b0006
        public static int common_google_play_services_notification_ticker = 2131296262;

        // aapt resource value: 0x7f0b0007
        public static int common_google_play_services_unknown_issue = 2131296263;

        // aapt resource value: 0x7f0b0008
        public static int common_google_play_services_unsupported_text = 2131296264;

        // aapt resource value: 0x7f0b0009
        public static int common_google_play_services_update_button = 2131296265;

        // aapt resource value: 0x7f0b000a
        public static int common_google_play_services_update_text = 2131296266;

        // aapt resource value: 0x7f0b000b
        public static int common_google_play_services_update_title = 2131296267;

        // aapt resource value: 0x7f0b000c
        public static int common_google_play_services_updating_text = 2131296268;

        // aapt resource value: 0x7f0b000d
        public static int common_google_play_services_wear_update_text = 2131296269;

        // aapt resource value: 0x7f0b000e
        public static int common_open_on_phone = 2131296270;

        // aapt resource value: 0x7f0b000f
        public static int common_signin_button_text = 2131296271;

        // aapt resource value: 0x7f0b0010
        public static int common_signin_button_text_long = 2131296272;

        // aapt resource value: 0x7f0b0011
        public static int s1 = 2131296273;

        // aapt resource value: 0x7f0b0012
        public static int s2 = 2131296274;

        // aapt resource value: 0x7f0b0013
        public static int s3 = 2131296275;

        // aapt resource value: 0x7f0b0014
        public static int s4 = 2131296276;

        // aapt resource value: 0x7f0b0015
        public static int s5 = 2131296277;

        // aapt resource value: 0x7f0b0016
        public static int s6 = 2131296278;

        // aapt resource value: 0x7f0b0017
        public static int status_bar_notification_info_overflow = 2131296279;
        
        static String() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
    
    public class Style {
        // aapt resource value: 0x7f0c0000
        public static int TextAppearance_Compat_Notification = 2131361792;

        // aapt resource value: 0x7f0c0001
        public static int TextAppearance_Compat_Notification_Info = 2131361793;

        // aapt resource value: 0x7f0c0002
        public static int TextAppearance_Compat_Notification_Info_Media = 2131361794;

        // aapt resource value: 0x7f0c0003
        public static int TextAppearance_Compat_Notification_Line2 = 2131361795;

        // aapt resource value: 0x7f0c0004
        public static int TextAppearance_Compat_Notification_Line2_Media = 2131361796;

        // aapt resource value: 0x7f0c0005
        public static int TextAppearance_Compat_Notification_Media = 2131361797;

        // aapt resource value: 0x7f0c0006
        public static int TextAppearance_Compat_Notification_Time = 2131361798;

        // aapt resource value: 0x7f0c0007
        public static int TextAppearance_Compat_Notification_Time_Media = 2131361799;

        // aapt resource value: 0x7f0c0008
        public static int TextAppearance_Compat_Notification_Title = 2131361800;

        // aapt resource value: 0x7f0c0009
        public static int TextAppearance_Compat_Notification_Title_Media = 2131361801;

        // aapt resource value: 0x7f0c000a
        public static int Theme_IAPTheme = 2131361802;

        // aapt resource value: 0x7f0c000b
        public static int Widget_Compat_NotificationActionContainer = 2131361803;

        // aapt resource value: 0x7f0c000c
        public static int Widget_Compat_NotificationActionText = 2131361804;
        
        static Style() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
    
    public class Styleable {
        public static int[] AdsAttrs = new int[] {
                0x7f030000,
                0x7f030001,
                0x7f030002};

        // aapt resource value: 0
        public static int AdsAttrs_adSize = 0;

        // aapt resource value: 1
        public static int AdsAttrs_adSizes = 1;

        // aapt resource value: 2
        public static int AdsAttrs_adUnitId = 2;

        public static int[] FontFamily = new int[] {
                0x7f030007,
                0x7f030008,
                0x7f030009,
                0x7f03000a,
                0x7f03000b,
                0x7f03000c};

        public static int[] FontFamilyFont = new int[] {
                0x7f030006,
                0x7f03000d,
                0x7f03000e};

        // aapt resource value: 0
        public static int FontFamilyFont_font = 0;

        // aapt resource value: 1
        public static int FontFamilyFont_fontStyle = 1;

        // aapt resource value: 2
        public static int FontFamilyFont_fontWeight = 2;

        // aapt resource value: 0
        public static int FontFamily_fontProviderAuthority = 0;

        // aapt resource value: 1
        public static int FontFamily_fontProviderCerts = 1;

        // aapt resource value: 2
        public static int FontFamily_fontProviderFetchStrategy = 2;

        // aapt resource value: 3
        public static int FontFamily_fontProviderFetchTimeout = 3;

        // aapt resource value: 4
        public static int FontFamily_fontProviderPackage = 4;

        // aapt resource value: 5
        public static int FontFamily_fontProviderQuery = 5;

        public static int[] LoadingImageView = new int[] {
                0x7f030004,
                0x7f03000f,
                0x7f030010};

        // aapt resource value: 0
        public static int LoadingImageView_circleCrop = 0;

        // aapt resource value: 1
        public static int LoadingImageView_imageAspectRatio = 1;

        // aapt resource value: 2
        public static int LoadingImageView_imageAspectRatioAdjust = 2;

        public static int[] SignInButton = new int[] {
                0x7f030003,
                0x7f030005,
                0x7f030011};

        // aapt resource value: 0
        public static int SignInButton_buttonSize = 0;

        // aapt resource value: 1
        public static int SignInButton_colorScheme = 1;

        // aapt resource value: 2
        public static int SignInButton_scopeUris = 2;
        
        static Styleable() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
}
#pragma warning restore 1591
