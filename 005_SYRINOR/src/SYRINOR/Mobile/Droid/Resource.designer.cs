#pragma warning disable 1591

namespace SYRINOR.Mobile.Droid
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.2.0.155")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		
		public Resource() {
		}
		
		public class Animation {
			
			public const int abc_fade_in = 2130771968;
			
			public const int abc_fade_out = 2130771969;
			
			public const int abc_grow_fade_in_from_bottom = 2130771970;
			
			public const int abc_popup_enter = 2130771971;
			
			public const int abc_popup_exit = 2130771972;
			
			public const int abc_shrink_fade_out_from_bottom = 2130771973;
			
			public const int abc_slide_in_bottom = 2130771974;
			
			public const int abc_slide_in_top = 2130771975;
			
			public const int abc_slide_out_bottom = 2130771976;
			
			public const int abc_slide_out_top = 2130771977;
			
			public const int abc_tooltip_enter = 2130771978;
			
			public const int abc_tooltip_exit = 2130771979;
			
			public const int btn_checkbox_to_checked_box_inner_merged_animation = 2130771980;
			
			public const int btn_checkbox_to_checked_box_outer_merged_animation = 2130771981;
			
			public const int btn_checkbox_to_checked_icon_null_animation = 2130771982;
			
			public const int btn_checkbox_to_unchecked_box_inner_merged_animation = 2130771983;
			
			public const int btn_checkbox_to_unchecked_check_path_merged_animation = 2130771984;
			
			public const int btn_checkbox_to_unchecked_icon_null_animation = 2130771985;
			
			public const int btn_radio_to_off_mtrl_dot_group_animation = 2130771986;
			
			public const int btn_radio_to_off_mtrl_ring_outer_animation = 2130771987;
			
			public const int btn_radio_to_off_mtrl_ring_outer_path_animation = 2130771988;
			
			public const int btn_radio_to_on_mtrl_dot_group_animation = 2130771989;
			
			public const int btn_radio_to_on_mtrl_ring_outer_animation = 2130771990;
			
			public const int btn_radio_to_on_mtrl_ring_outer_path_animation = 2130771991;
			
			public const int design_bottom_sheet_slide_in = 2130771992;
			
			public const int design_bottom_sheet_slide_out = 2130771993;
			
			public const int design_snackbar_in = 2130771994;
			
			public const int design_snackbar_out = 2130771995;
			
			public const int EnterFromLeft = 2130771996;
			
			public const int EnterFromRight = 2130771997;
			
			public const int ExitToLeft = 2130771998;
			
			public const int ExitToRight = 2130771999;
			
			public const int fragment_fast_out_extra_slow_in = 2130772000;
			
			public const int mtrl_bottom_sheet_slide_in = 2130772001;
			
			public const int mtrl_bottom_sheet_slide_out = 2130772002;
			
			public const int mtrl_card_lowers_interpolator = 2130772003;
			
			public const int nav_default_enter_anim = 2130772004;
			
			public const int nav_default_exit_anim = 2130772005;
			
			public const int nav_default_pop_enter_anim = 2130772006;
			
			public const int nav_default_pop_exit_anim = 2130772007;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Animator {
			
			public const int design_appbar_state_list_animator = 2130837504;
			
			public const int design_fab_hide_motion_spec = 2130837505;
			
			public const int design_fab_show_motion_spec = 2130837506;
			
			public const int fragment_close_enter = 2130837507;
			
			public const int fragment_close_exit = 2130837508;
			
			public const int fragment_fade_enter = 2130837509;
			
			public const int fragment_fade_exit = 2130837510;
			
			public const int fragment_open_enter = 2130837511;
			
			public const int fragment_open_exit = 2130837512;
			
			public const int linear_indeterminate_line1_head_interpolator = 2130837513;
			
			public const int linear_indeterminate_line1_tail_interpolator = 2130837514;
			
			public const int linear_indeterminate_line2_head_interpolator = 2130837515;
			
			public const int linear_indeterminate_line2_tail_interpolator = 2130837516;
			
			public const int mtrl_btn_state_list_anim = 2130837517;
			
			public const int mtrl_btn_unelevated_state_list_anim = 2130837518;
			
			public const int mtrl_card_state_list_anim = 2130837519;
			
			public const int mtrl_chip_state_list_anim = 2130837520;
			
			public const int mtrl_extended_fab_change_size_collapse_motion_spec = 2130837521;
			
			public const int mtrl_extended_fab_change_size_expand_motion_spec = 2130837522;
			
			public const int mtrl_extended_fab_hide_motion_spec = 2130837523;
			
			public const int mtrl_extended_fab_show_motion_spec = 2130837524;
			
			public const int mtrl_extended_fab_state_list_animator = 2130837525;
			
			public const int mtrl_fab_hide_motion_spec = 2130837526;
			
			public const int mtrl_fab_show_motion_spec = 2130837527;
			
			public const int mtrl_fab_transformation_sheet_collapse_spec = 2130837528;
			
			public const int mtrl_fab_transformation_sheet_expand_spec = 2130837529;
			
			public const int nav_default_enter_anim = 2130837530;
			
			public const int nav_default_exit_anim = 2130837531;
			
			public const int nav_default_pop_enter_anim = 2130837532;
			
			public const int nav_default_pop_exit_anim = 2130837533;
			
			static Animator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animator() {
			}
		}

        public class Drawable {
            
            // aapt resource value: 0x7f070006
            public const int abc_ab_share_pack_mtrl_alpha = 2131165190;
            
            // aapt resource value: 0x7f070007
            public const int abc_action_bar_item_background_material = 2131165191;
            
            // aapt resource value: 0x7f070008
            public const int abc_btn_borderless_material = 2131165192;
            
            // aapt resource value: 0x7f070009
            public const int abc_btn_check_material = 2131165193;
            
            // aapt resource value: 0x7f07000a
            public const int abc_btn_check_material_anim = 2131165194;
            
            // aapt resource value: 0x7f07000b
            public const int abc_btn_check_to_on_mtrl_000 = 2131165195;
            
            // aapt resource value: 0x7f07000c
            public const int abc_btn_check_to_on_mtrl_015 = 2131165196;
            
            // aapt resource value: 0x7f07000d
            public const int abc_btn_colored_material = 2131165197;
            
            // aapt resource value: 0x7f07000e
            public const int abc_btn_default_mtrl_shape = 2131165198;
            
            // aapt resource value: 0x7f07000f
            public const int abc_btn_radio_material = 2131165199;
            
            // aapt resource value: 0x7f070010
            public const int abc_btn_radio_material_anim = 2131165200;
            
            // aapt resource value: 0x7f070011
            public const int abc_btn_radio_to_on_mtrl_000 = 2131165201;
            
            // aapt resource value: 0x7f070012
            public const int abc_btn_radio_to_on_mtrl_015 = 2131165202;
            
            // aapt resource value: 0x7f070013
            public const int abc_btn_switch_to_on_mtrl_00001 = 2131165203;
            
            // aapt resource value: 0x7f070014
            public const int abc_btn_switch_to_on_mtrl_00012 = 2131165204;
            
            // aapt resource value: 0x7f070015
            public const int abc_cab_background_internal_bg = 2131165205;
            
            // aapt resource value: 0x7f070016
            public const int abc_cab_background_top_material = 2131165206;
            
            // aapt resource value: 0x7f070017
            public const int abc_cab_background_top_mtrl_alpha = 2131165207;
            
            // aapt resource value: 0x7f070018
            public const int abc_control_background_material = 2131165208;
            
            // aapt resource value: 0x7f070019
            public const int abc_dialog_material_background = 2131165209;
            
            // aapt resource value: 0x7f07001a
            public const int abc_edit_text_material = 2131165210;
            
            // aapt resource value: 0x7f07001b
            public const int abc_ic_ab_back_material = 2131165211;
            
            // aapt resource value: 0x7f07001c
            public const int abc_ic_arrow_drop_right_black_24dp = 2131165212;
            
            // aapt resource value: 0x7f07001d
            public const int abc_ic_clear_material = 2131165213;
            
            // aapt resource value: 0x7f07001e
            public const int abc_ic_commit_search_api_mtrl_alpha = 2131165214;
            
            // aapt resource value: 0x7f07001f
            public const int abc_ic_go_search_api_material = 2131165215;
            
            // aapt resource value: 0x7f070020
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2131165216;
            
            // aapt resource value: 0x7f070021
            public const int abc_ic_menu_cut_mtrl_alpha = 2131165217;
            
            // aapt resource value: 0x7f070022
            public const int abc_ic_menu_overflow_material = 2131165218;
            
            // aapt resource value: 0x7f070023
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2131165219;
            
            // aapt resource value: 0x7f070024
            public const int abc_ic_menu_selectall_mtrl_alpha = 2131165220;
            
            // aapt resource value: 0x7f070025
            public const int abc_ic_menu_share_mtrl_alpha = 2131165221;
            
            // aapt resource value: 0x7f070026
            public const int abc_ic_search_api_material = 2131165222;
            
            // aapt resource value: 0x7f070027
            public const int abc_ic_voice_search_api_material = 2131165223;
            
            // aapt resource value: 0x7f070028
            public const int abc_item_background_holo_dark = 2131165224;
            
            // aapt resource value: 0x7f070029
            public const int abc_item_background_holo_light = 2131165225;
            
            // aapt resource value: 0x7f07002a
            public const int abc_list_divider_material = 2131165226;
            
            // aapt resource value: 0x7f07002b
            public const int abc_list_divider_mtrl_alpha = 2131165227;
            
            // aapt resource value: 0x7f07002c
            public const int abc_list_focused_holo = 2131165228;
            
            // aapt resource value: 0x7f07002d
            public const int abc_list_longpressed_holo = 2131165229;
            
            // aapt resource value: 0x7f07002e
            public const int abc_list_pressed_holo_dark = 2131165230;
            
            // aapt resource value: 0x7f07002f
            public const int abc_list_pressed_holo_light = 2131165231;
            
            // aapt resource value: 0x7f070030
            public const int abc_list_selector_background_transition_holo_dark = 2131165232;
            
            // aapt resource value: 0x7f070031
            public const int abc_list_selector_background_transition_holo_light = 2131165233;
            
            // aapt resource value: 0x7f070032
            public const int abc_list_selector_disabled_holo_dark = 2131165234;
            
            // aapt resource value: 0x7f070033
            public const int abc_list_selector_disabled_holo_light = 2131165235;
            
            // aapt resource value: 0x7f070034
            public const int abc_list_selector_holo_dark = 2131165236;
            
            // aapt resource value: 0x7f070035
            public const int abc_list_selector_holo_light = 2131165237;
            
            // aapt resource value: 0x7f070036
            public const int abc_menu_hardkey_panel_mtrl_mult = 2131165238;
            
            // aapt resource value: 0x7f070037
            public const int abc_popup_background_mtrl_mult = 2131165239;
            
            // aapt resource value: 0x7f070038
            public const int abc_ratingbar_indicator_material = 2131165240;
            
            // aapt resource value: 0x7f070039
            public const int abc_ratingbar_material = 2131165241;
            
            // aapt resource value: 0x7f07003a
            public const int abc_ratingbar_small_material = 2131165242;
            
            // aapt resource value: 0x7f07003b
            public const int abc_scrubber_control_off_mtrl_alpha = 2131165243;
            
            // aapt resource value: 0x7f07003c
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131165244;
            
            // aapt resource value: 0x7f07003d
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131165245;
            
            // aapt resource value: 0x7f07003e
            public const int abc_scrubber_primary_mtrl_alpha = 2131165246;
            
            // aapt resource value: 0x7f07003f
            public const int abc_scrubber_track_mtrl_alpha = 2131165247;
            
            // aapt resource value: 0x7f070040
            public const int abc_seekbar_thumb_material = 2131165248;
            
            // aapt resource value: 0x7f070041
            public const int abc_seekbar_tick_mark_material = 2131165249;
            
            // aapt resource value: 0x7f070042
            public const int abc_seekbar_track_material = 2131165250;
            
            // aapt resource value: 0x7f070043
            public const int abc_spinner_mtrl_am_alpha = 2131165251;
            
            // aapt resource value: 0x7f070044
            public const int abc_spinner_textfield_background_material = 2131165252;
            
            // aapt resource value: 0x7f070045
            public const int abc_star_black_48dp = 2131165253;
            
            // aapt resource value: 0x7f070046
            public const int abc_star_half_black_48dp = 2131165254;
            
            // aapt resource value: 0x7f070047
            public const int abc_switch_thumb_material = 2131165255;
            
            // aapt resource value: 0x7f070048
            public const int abc_switch_track_mtrl_alpha = 2131165256;
            
            // aapt resource value: 0x7f070049
            public const int abc_tab_indicator_material = 2131165257;
            
            // aapt resource value: 0x7f07004a
            public const int abc_tab_indicator_mtrl_alpha = 2131165258;
            
            // aapt resource value: 0x7f07004f
            public const int abc_textfield_activated_mtrl_alpha = 2131165263;
            
            // aapt resource value: 0x7f070050
            public const int abc_textfield_default_mtrl_alpha = 2131165264;
            
            // aapt resource value: 0x7f070051
            public const int abc_textfield_search_activated_mtrl_alpha = 2131165265;
            
            // aapt resource value: 0x7f070052
            public const int abc_textfield_search_default_mtrl_alpha = 2131165266;
            
            // aapt resource value: 0x7f070053
            public const int abc_textfield_search_material = 2131165267;
            
            // aapt resource value: 0x7f07004b
            public const int abc_text_cursor_material = 2131165259;
            
            // aapt resource value: 0x7f07004c
            public const int abc_text_select_handle_left_mtrl = 2131165260;
            
            // aapt resource value: 0x7f07004d
            public const int abc_text_select_handle_middle_mtrl = 2131165261;
            
            // aapt resource value: 0x7f07004e
            public const int abc_text_select_handle_right_mtrl = 2131165262;
            
            // aapt resource value: 0x7f070054
            public const int abc_vector_test = 2131165268;
            
            // aapt resource value: 0x7f070055
            public const int about_IsNotValid = 2131165269;
            
            // aapt resource value: 0x7f070056
            public const int about_IsValid = 2131165270;
            
            // aapt resource value: 0x7f070057
            public const int action_Create = 2131165271;
            
            // aapt resource value: 0x7f070058
            public const int admin_IntegrationManagement = 2131165272;
            
            // aapt resource value: 0x7f070059
            public const int admin_LocalData = 2131165273;
            
            // aapt resource value: 0x7f07005a
            public const int admin_NotificationError = 2131165274;
            
            // aapt resource value: 0x7f07005b
            public const int admin_TimeManagement = 2131165275;
            
            // aapt resource value: 0x7f07005c
            public const int arrow_Down = 2131165276;
            
            // aapt resource value: 0x7f07005d
            public const int arrow_Up = 2131165277;
            
            // aapt resource value: 0x7f07005e
            public const int avd_hide_password = 2131165278;
            
            // aapt resource value: 0x7f07005f
            public const int avd_show_password = 2131165279;
            
            // aapt resource value: 0x7f070060
            public const int syrinor_icon = 2131165280;
            
            // aapt resource value: 0x7f070061
            public const int syrinor_LogoBackground = 2131165281;
            
            // aapt resource value: 0x7f070062
            public const int syrinor_LogoOnly = 2131165282;
            
            // aapt resource value: 0x7f070063
            public const int syrinor_splashscreen = 2131165283;
            
            // aapt resource value: 0x7f070064
            public const int btn_checkbox_checked_mtrl = 2131165284;
            
            // aapt resource value: 0x7f070065
            public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2131165285;
            
            // aapt resource value: 0x7f070066
            public const int btn_checkbox_unchecked_mtrl = 2131165286;
            
            // aapt resource value: 0x7f070067
            public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2131165287;
            
            // aapt resource value: 0x7f070068
            public const int btn_radio_off_mtrl = 2131165288;
            
            // aapt resource value: 0x7f070069
            public const int btn_radio_off_to_on_mtrl_animation = 2131165289;
            
            // aapt resource value: 0x7f07006a
            public const int btn_radio_on_mtrl = 2131165290;
            
            // aapt resource value: 0x7f07006b
            public const int btn_radio_on_to_off_mtrl_animation = 2131165291;
            
            // aapt resource value: 0x7f07006c
            public const int button_ScanBarcode = 2131165292;
            
            // aapt resource value: 0x7f07006d
            public const int common_full_open_on_phone = 2131165293;
            
            // aapt resource value: 0x7f07006e
            public const int common_google_signin_btn_icon_dark = 2131165294;
            
            // aapt resource value: 0x7f07006f
            public const int common_google_signin_btn_icon_dark_focused = 2131165295;
            
            // aapt resource value: 0x7f070070
            public const int common_google_signin_btn_icon_dark_normal = 2131165296;
            
            // aapt resource value: 0x7f070071
            public const int common_google_signin_btn_icon_dark_normal_background = 2131165297;
            
            // aapt resource value: 0x7f070072
            public const int common_google_signin_btn_icon_disabled = 2131165298;
            
            // aapt resource value: 0x7f070073
            public const int common_google_signin_btn_icon_light = 2131165299;
            
            // aapt resource value: 0x7f070074
            public const int common_google_signin_btn_icon_light_focused = 2131165300;
            
            // aapt resource value: 0x7f070075
            public const int common_google_signin_btn_icon_light_normal = 2131165301;
            
            // aapt resource value: 0x7f070076
            public const int common_google_signin_btn_icon_light_normal_background = 2131165302;
            
            // aapt resource value: 0x7f070077
            public const int common_google_signin_btn_text_dark = 2131165303;
            
            // aapt resource value: 0x7f070078
            public const int common_google_signin_btn_text_dark_focused = 2131165304;
            
            // aapt resource value: 0x7f070079
            public const int common_google_signin_btn_text_dark_normal = 2131165305;
            
            // aapt resource value: 0x7f07007a
            public const int common_google_signin_btn_text_dark_normal_background = 2131165306;
            
            // aapt resource value: 0x7f07007b
            public const int common_google_signin_btn_text_disabled = 2131165307;
            
            // aapt resource value: 0x7f07007c
            public const int common_google_signin_btn_text_light = 2131165308;
            
            // aapt resource value: 0x7f07007d
            public const int common_google_signin_btn_text_light_focused = 2131165309;
            
            // aapt resource value: 0x7f07007e
            public const int common_google_signin_btn_text_light_normal = 2131165310;
            
            // aapt resource value: 0x7f07007f
            public const int common_google_signin_btn_text_light_normal_background = 2131165311;
            
            // aapt resource value: 0x7f070080
            public const int DefaultProfilePicture = 2131165312;
            
            // aapt resource value: 0x7f070081
            public const int DefaultSignature = 2131165313;
            
            // aapt resource value: 0x7f070082
            public const int design_fab_background = 2131165314;
            
            // aapt resource value: 0x7f070083
            public const int design_Forms = 2131165315;
            
            // aapt resource value: 0x7f070084
            public const int design_ic_visibility = 2131165316;
            
            // aapt resource value: 0x7f070085
            public const int design_ic_visibility_off = 2131165317;
            
            // aapt resource value: 0x7f070086
            public const int design_Notifications = 2131165318;
            
            // aapt resource value: 0x7f070087
            public const int design_OrgChart = 2131165319;
            
            // aapt resource value: 0x7f070088
            public const int design_password_eye = 2131165320;
            
            // aapt resource value: 0x7f070089
            public const int design_Processes = 2131165321;
            
            // aapt resource value: 0x7f07008a
            public const int design_Queries = 2131165322;
            
            // aapt resource value: 0x7f07008b
            public const int design_snackbar_background = 2131165323;
            
            // aapt resource value: 0x7f07008c
            public const int edit_GridRow = 2131165324;
            
            // aapt resource value: 0x7f07008d
            public const int field_Info = 2131165325;
            
            // aapt resource value: 0x7f07008e
            public const int googleg_disabled_color_18 = 2131165326;
            
            // aapt resource value: 0x7f07008f
            public const int googleg_standard_color_18 = 2131165327;
            
            // aapt resource value: 0x7f0700c0
            public const int icon_about = 2131165376;
            
            // aapt resource value: 0x7f0700c1
            public const int icon_Battery = 2131165377;
            
            // aapt resource value: 0x7f0700c2
            public const int icon_Calendar = 2131165378;
            
            // aapt resource value: 0x7f0700c3
            public const int icon_Camera = 2131165379;
            
            // aapt resource value: 0x7f0700c4
            public const int icon_Clock = 2131165380;
            
            // aapt resource value: 0x7f0700c5
            public const int icon_DropDown = 2131165381;
            
            // aapt resource value: 0x7f0700c6
            public const int icon_DropdownArrow = 2131165382;
            
            // aapt resource value: 0x7f0700c7
            public const int icon_DropdownArrowInvert = 2131165383;
            
            // aapt resource value: 0x7f0700c8
            public const int icon_Dustbin = 2131165384;
            
            // aapt resource value: 0x7f0700c9
            public const int icon_feed = 2131165385;
            
            // aapt resource value: 0x7f0700ca
            public const int icon_FieldInfo = 2131165386;
            
            // aapt resource value: 0x7f0700cb
            public const int icon_File = 2131165387;
            
            // aapt resource value: 0x7f0700cc
            public const int icon_Finder = 2131165388;
            
            // aapt resource value: 0x7f0700cd
            public const int icon_FlashLightOff = 2131165389;
            
            // aapt resource value: 0x7f0700ce
            public const int icon_FlashLightOn = 2131165390;
            
            // aapt resource value: 0x7f0700cf
            public const int icon_LastUploaded = 2131165391;
            
            // aapt resource value: 0x7f0700d0
            public const int icon_Link = 2131165392;
            
            // aapt resource value: 0x7f0700d1
            public const int icon_Location = 2131165393;
            
            // aapt resource value: 0x7f0700d2
            public const int icon_Map = 2131165394;
            
            // aapt resource value: 0x7f0700d3
            public const int icon_Maximize = 2131165395;
            
            // aapt resource value: 0x7f0700d4
            public const int icon_Minimize = 2131165396;
            
            // aapt resource value: 0x7f0700d5
            public const int icon_No = 2131165397;
            
            // aapt resource value: 0x7f0700d6
            public const int icon_ProfileCamera = 2131165398;
            
            // aapt resource value: 0x7f0700d7
            public const int icon_ScanBarcode = 2131165399;
            
            // aapt resource value: 0x7f0700d8
            public const int icon_Search = 2131165400;
            
            // aapt resource value: 0x7f0700d9
            public const int icon_Search_Inverted = 2131165401;
            
            // aapt resource value: 0x7f0700da
            public const int icon_Signature = 2131165402;
            
            // aapt resource value: 0x7f0700db
            public const int icon_Trash = 2131165403;
            
            // aapt resource value: 0x7f0700dc
            public const int icon_Uploaded = 2131165404;
            
            // aapt resource value: 0x7f0700dd
            public const int icon_Video = 2131165405;
            
            // aapt resource value: 0x7f0700de
            public const int icon_Yes = 2131165406;
            
            // aapt resource value: 0x7f0700b9
            public const int ic_arrow_down_24dp = 2131165369;
            
            // aapt resource value: 0x7f0700ba
            public const int ic_clock_black_24dp = 2131165370;
            
            // aapt resource value: 0x7f0700bb
            public const int ic_keyboard_black_24dp = 2131165371;
            
            // aapt resource value: 0x7f0700bc
            public const int ic_mtrl_checked_circle = 2131165372;
            
            // aapt resource value: 0x7f0700bd
            public const int ic_mtrl_chip_checked_black = 2131165373;
            
            // aapt resource value: 0x7f0700be
            public const int ic_mtrl_chip_checked_circle = 2131165374;
            
            // aapt resource value: 0x7f0700bf
            public const int ic_mtrl_chip_close_circle = 2131165375;
            
            // aapt resource value: 0x7f0700df
            public const int inbox_PaymentBatch = 2131165407;
            
            // aapt resource value: 0x7f0700e0
            public const int inbox_Templates = 2131165408;
            
            // aapt resource value: 0x7f0700e1
            public const int inbox_Transactions = 2131165409;
            
            // aapt resource value: 0x7f0700e2
            public const int inbox_Workflows = 2131165410;
            
            // aapt resource value: 0x7f070090
            public const int i_7z = 2131165328;
            
            // aapt resource value: 0x7f070091
            public const int i_bak = 2131165329;
            
            // aapt resource value: 0x7f070092
            public const int i_bmp = 2131165330;
            
            // aapt resource value: 0x7f070093
            public const int i_csv = 2131165331;
            
            // aapt resource value: 0x7f070094
            public const int i_doc = 2131165332;
            
            // aapt resource value: 0x7f070095
            public const int i_docx = 2131165333;
            
            // aapt resource value: 0x7f070096
            public const int i_file = 2131165334;
            
            // aapt resource value: 0x7f070097
            public const int i_flv = 2131165335;
            
            // aapt resource value: 0x7f070098
            public const int i_gif = 2131165336;
            
            // aapt resource value: 0x7f070099
            public const int i_htm = 2131165337;
            
            // aapt resource value: 0x7f07009a
            public const int i_html = 2131165338;
            
            // aapt resource value: 0x7f07009b
            public const int i_icon = 2131165339;
            
            // aapt resource value: 0x7f07009c
            public const int i_jpeg = 2131165340;
            
            // aapt resource value: 0x7f07009d
            public const int i_jpg = 2131165341;
            
            // aapt resource value: 0x7f07009e
            public const int i_json = 2131165342;
            
            // aapt resource value: 0x7f07009f
            public const int i_m4v = 2131165343;
            
            // aapt resource value: 0x7f0700a0
            public const int i_mkv = 2131165344;
            
            // aapt resource value: 0x7f0700a1
            public const int i_mov = 2131165345;
            
            // aapt resource value: 0x7f0700a2
            public const int i_mp3 = 2131165346;
            
            // aapt resource value: 0x7f0700a3
            public const int i_mp4 = 2131165347;
            
            // aapt resource value: 0x7f0700a4
            public const int i_mpa = 2131165348;
            
            // aapt resource value: 0x7f0700a5
            public const int i_mpeg = 2131165349;
            
            // aapt resource value: 0x7f0700a6
            public const int i_mpg = 2131165350;
            
            // aapt resource value: 0x7f0700a7
            public const int i_pdf = 2131165351;
            
            // aapt resource value: 0x7f0700a8
            public const int i_png = 2131165352;
            
            // aapt resource value: 0x7f0700a9
            public const int i_ppt = 2131165353;
            
            // aapt resource value: 0x7f0700aa
            public const int i_pptx = 2131165354;
            
            // aapt resource value: 0x7f0700ab
            public const int i_rar = 2131165355;
            
            // aapt resource value: 0x7f0700ac
            public const int i_rtf = 2131165356;
            
            // aapt resource value: 0x7f0700ad
            public const int i_sql = 2131165357;
            
            // aapt resource value: 0x7f0700ae
            public const int i_svg = 2131165358;
            
            // aapt resource value: 0x7f0700af
            public const int i_tif = 2131165359;
            
            // aapt resource value: 0x7f0700b0
            public const int i_tiff = 2131165360;
            
            // aapt resource value: 0x7f0700b1
            public const int i_txt = 2131165361;
            
            // aapt resource value: 0x7f0700b2
            public const int i_wav = 2131165362;
            
            // aapt resource value: 0x7f0700b3
            public const int i_wma = 2131165363;
            
            // aapt resource value: 0x7f0700b4
            public const int i_wmv = 2131165364;
            
            // aapt resource value: 0x7f0700b5
            public const int i_xls = 2131165365;
            
            // aapt resource value: 0x7f0700b6
            public const int i_xlsx = 2131165366;
            
            // aapt resource value: 0x7f0700b7
            public const int i_xml = 2131165367;
            
            // aapt resource value: 0x7f0700b8
            public const int i_zip = 2131165368;
            
            // aapt resource value: 0x7f0700e3
            public const int locked = 2131165411;
            
            // aapt resource value: 0x7f0700e4
            public const int LogoOnly = 2131165412;
            
            // aapt resource value: 0x7f0700ef
            public const int MaterialActivityIndicatorBackground = 2131165423;
            
            // aapt resource value: 0x7f0700f0
            public const int MaterialProgressBar = 2131165424;
            
            // aapt resource value: 0x7f0700e5
            public const int material_cursor_drawable = 2131165413;
            
            // aapt resource value: 0x7f0700e6
            public const int material_ic_calendar_black_24dp = 2131165414;
            
            // aapt resource value: 0x7f0700e7
            public const int material_ic_clear_black_24dp = 2131165415;
            
            // aapt resource value: 0x7f0700e8
            public const int material_ic_edit_black_24dp = 2131165416;
            
            // aapt resource value: 0x7f0700e9
            public const int material_ic_keyboard_arrow_left_black_24dp = 2131165417;
            
            // aapt resource value: 0x7f0700ea
            public const int material_ic_keyboard_arrow_next_black_24dp = 2131165418;
            
            // aapt resource value: 0x7f0700eb
            public const int material_ic_keyboard_arrow_previous_black_24dp = 2131165419;
            
            // aapt resource value: 0x7f0700ec
            public const int material_ic_keyboard_arrow_right_black_24dp = 2131165420;
            
            // aapt resource value: 0x7f0700ed
            public const int material_ic_menu_arrow_down_black_24dp = 2131165421;
            
            // aapt resource value: 0x7f0700ee
            public const int material_ic_menu_arrow_up_black_24dp = 2131165422;
            
            // aapt resource value: 0x7f0700f1
            public const int menu_Admin = 2131165425;
            
            // aapt resource value: 0x7f0700f2
            public const int menu_ChangeTenant = 2131165426;
            
            // aapt resource value: 0x7f0700f3
            public const int menu_Design = 2131165427;
            
            // aapt resource value: 0x7f0700f4
            public const int menu_Home = 2131165428;
            
            // aapt resource value: 0x7f0700f5
            public const int menu_Inbox = 2131165429;
            
            // aapt resource value: 0x7f0700f6
            public const int menu_Logout = 2131165430;
            
            // aapt resource value: 0x7f0700f7
            public const int menu_New = 2131165431;
            
            // aapt resource value: 0x7f0700f8
            public const int menu_Profile = 2131165432;
            
            // aapt resource value: 0x7f0700f9
            public const int menu_Settings = 2131165433;
            
            // aapt resource value: 0x7f0700fa
            public const int menu_Setup = 2131165434;
            
            // aapt resource value: 0x7f0700fb
            public const int menu_UploadFile = 2131165435;
            
            // aapt resource value: 0x7f0700fc
            public const int mobileMenu_Transactions = 2131165436;
            
            // aapt resource value: 0x7f0700fd
            public const int mobileMenu_Workflows = 2131165437;
            
            // aapt resource value: 0x7f0700fe
            public const int mtrl_dialog_background = 2131165438;
            
            // aapt resource value: 0x7f0700ff
            public const int mtrl_dropdown_arrow = 2131165439;
            
            // aapt resource value: 0x7f070100
            public const int mtrl_ic_arrow_drop_down = 2131165440;
            
            // aapt resource value: 0x7f070101
            public const int mtrl_ic_arrow_drop_up = 2131165441;
            
            // aapt resource value: 0x7f070102
            public const int mtrl_ic_cancel = 2131165442;
            
            // aapt resource value: 0x7f070103
            public const int mtrl_ic_error = 2131165443;
            
            // aapt resource value: 0x7f070104
            public const int mtrl_navigation_bar_item_background = 2131165444;
            
            // aapt resource value: 0x7f070105
            public const int mtrl_popupmenu_background = 2131165445;
            
            // aapt resource value: 0x7f070106
            public const int mtrl_popupmenu_background_dark = 2131165446;
            
            // aapt resource value: 0x7f070107
            public const int mtrl_tabs_default_indicator = 2131165447;
            
            // aapt resource value: 0x7f070108
            public const int navbar_About = 2131165448;
            
            // aapt resource value: 0x7f070109
            public const int navigation_empty_icon = 2131165449;
            
            // aapt resource value: 0x7f07010a
            public const int new_Transactions = 2131165450;
            
            // aapt resource value: 0x7f07010b
            public const int new_Workflows = 2131165451;
            
            // aapt resource value: 0x7f07010c
            public const int new_Workflows_Invert = 2131165452;
            
            // aapt resource value: 0x7f07010d
            public const int new_Workflows_None = 2131165453;
            
            // aapt resource value: 0x7f07010e
            public const int nocamera = 2131165454;
            
            // aapt resource value: 0x7f07010f
            public const int nofile = 2131165455;
            
            // aapt resource value: 0x7f070110
            public const int nointernet = 2131165456;
            
            // aapt resource value: 0x7f070111
            public const int notification_action_background = 2131165457;
            
            // aapt resource value: 0x7f070112
            public const int notification_bg = 2131165458;
            
            // aapt resource value: 0x7f070113
            public const int notification_bg_low = 2131165459;
            
            // aapt resource value: 0x7f070114
            public const int notification_bg_low_normal = 2131165460;
            
            // aapt resource value: 0x7f070115
            public const int notification_bg_low_pressed = 2131165461;
            
            // aapt resource value: 0x7f070116
            public const int notification_bg_normal = 2131165462;
            
            // aapt resource value: 0x7f070117
            public const int notification_bg_normal_pressed = 2131165463;
            
            // aapt resource value: 0x7f070118
            public const int notification_icon_background = 2131165464;
            
            // aapt resource value: 0x7f070119
            public const int notification_template_icon_bg = 2131165465;
            
            // aapt resource value: 0x7f07011a
            public const int notification_template_icon_low_bg = 2131165466;
            
            // aapt resource value: 0x7f07011b
            public const int notification_tile_bg = 2131165467;
            
            // aapt resource value: 0x7f07011c
            public const int notify_panel_notification_icon_bg = 2131165468;
            
            // aapt resource value: 0x7f07011d
            public const int permission_Battery = 2131165469;
            
            // aapt resource value: 0x7f07011e
            public const int preference_list_divider_material = 2131165470;
            
            // aapt resource value: 0x7f07011f
            public const int settings_App = 2131165471;
            
            // aapt resource value: 0x7f070120
            public const int settings_DataFilters = 2131165472;
            
            // aapt resource value: 0x7f070121
            public const int settings_DataSources = 2131165473;
            
            // aapt resource value: 0x7f070122
            public const int settings_Event = 2131165474;
            
            // aapt resource value: 0x7f070123
            public const int settings_Language = 2131165475;
            
            // aapt resource value: 0x7f070124
            public const int settings_LocalData = 2131165476;
            
            // aapt resource value: 0x7f070125
            public const int settings_MenuItems = 2131165477;
            
            // aapt resource value: 0x7f070126
            public const int settings_Reports = 2131165478;
            
            // aapt resource value: 0x7f070127
            public const int settings_Roles = 2131165479;
            
            // aapt resource value: 0x7f070128
            public const int settings_Schedule = 2131165480;
            
            // aapt resource value: 0x7f070129
            public const int settings_SecurityGroups = 2131165481;
            
            // aapt resource value: 0x7f07012a
            public const int settings_Tenants = 2131165482;
            
            // aapt resource value: 0x7f07012b
            public const int settings_TransactionTypes = 2131165483;
            
            // aapt resource value: 0x7f07012c
            public const int settings_Users = 2131165484;
            
            // aapt resource value: 0x7f07012d
            public const int settings_VirtualData = 2131165485;
            
            // aapt resource value: 0x7f07012e
            public const int signature_pad_background = 2131165486;
            
            // aapt resource value: 0x7f07012f
            public const int splash_background = 2131165487;
            
            // aapt resource value: 0x7f070130
            public const int test_custom_background = 2131165488;
            
            // aapt resource value: 0x7f070131
            public const int tooltip_frame_dark = 2131165489;
            
            // aapt resource value: 0x7f070132
            public const int tooltip_frame_light = 2131165490;
            
            // aapt resource value: 0x7f070133
            public const int warning = 2131165491;
            
            // aapt resource value: 0x7f070134
            public const int xamarin_logo = 2131165492;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }

        
        public partial class Style {
            
            static Style() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
	}
}
#pragma warning restore 1591
