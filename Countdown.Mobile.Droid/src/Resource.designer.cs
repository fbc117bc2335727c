#pragma warning disable 1591

namespace Countdown.Mobile.Droid {
	
	
	/// <summary>
	///  Projekt spezifische Ressourcen.
	///  Additional Resource definitios for this project.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		public partial class Attribute {
			public const int font = 2130772224;
			
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Color {
			public const int material_color_red_500 = 2131558400;

			public const int material_color_pink_500 = 2131558401;

			public const int material_color_purple_500 = 2131558402;

			public const int material_color_deep_purple_500 = 2131558403;

			public const int material_color_indigo_500 = 2131558404;

			public const int material_color_blue_500 = 2131558405;

			public const int material_color_light_blue_500 = 2131558406;

			public const int material_color_cyan_500 = 2131558407;

			public const int material_color_teal_500 = 2131558408;

			public const int material_color_green_500 = 2131558409;

			public const int material_color_light_green_500 = 2131558410;

			public const int material_color_lime_500 = 2131558411;

			public const int material_color_yellow_500 = 2131558412;

			public const int material_color_amber_500 = 2131558413;

			public const int material_color_orange_500 = 2131558414;

			public const int material_color_deep_orange_500 = 2131558415;

			public const int material_color_brown_500 = 2131558416;

			public const int material_color_grey_500 = 2131558417;

			public const int material_color_blue_grey_500 = 2131558418;

			public const int material_color_black_500 = 2131558419;

			public const int material_color_blue_grey_700 = 2131558420;

			public const int material_color_black_1000 = 2131558421;

			public const int transparent_bg = 2131558422;
			
			static Color() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Drawable {
			public const int ic_action_red_bolt = 2130837760;

			public const int ic_action_pink_bolt = 2130837761;

			public const int ic_action_purple_bolt = 2130837762;

			public const int ic_action_deep_purple_bolt = 2130837763;

			public const int ic_action_indigo_bolt = 2130837764;

			public const int ic_action_blue_bolt = 2130837765;

			public const int ic_action_light_blue_bolt = 2130837766;

			public const int ic_action_cyan_bolt = 2130837767;

			public const int ic_action_teal_bolt = 2130837768;

			public const int ic_action_green_bolt = 2130837769;

			public const int ic_action_light_green_bolt = 2130837770;

			public const int ic_action_lime_bolt = 2130837771;

			public const int ic_action_yellow_bolt = 2130837772;

			public const int ic_action_amber_bolt = 2130837773;

			public const int ic_action_orange_bolt = 2130837774;

			public const int ic_action_deep_orange_bolt = 2130837775;

			public const int ic_action_brown_bolt = 2130837776;

			public const int ic_action_grey_bolt = 2130837777;

			public const int ic_action_blue_grey_bolt = 2130837778;

			public const int ic_action_black_bolt = 2130837779;

			public const int ic_action_ssl_padlock = 2130837780;

			public const int notif_icon = 2130837781;

			public const int notification_background = 2130837782;
			
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Styleable {
			public static int[] CustomFonts = new int[] {
					2130772224};

			public const int CustomFonts_font = 0;
			
			static Styleable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
		
		public partial class Id {
			
			public const int BackgroundImageSelectedView = 2131427497;

			public const int CropOverlayView = 2131427477;

			public const int CropProgressBar = 2131427478;

			public const int ImageView_image = 2131427476;

			public const int MainFrame = 2131427498;

			public const int MainLayout = 2131427499;

			public const int MvvmCrossTagId = 2131427343;

			public const int MvxBindingTagUnique = 2131427344;

			public const int SaveEventButton = 2131427473;

			public const int aboutlistview = 2131427465;

			public const int action0 = 2131427564;

			public const int action_bar = 2131427449;

			public const int action_bar_activity_content = 2131427329;

			public const int action_bar_container = 2131427448;

			public const int action_bar_root = 2131427444;

			public const int action_bar_spinner = 2131427330;

			public const int action_bar_subtitle = 2131427415;

			public const int action_bar_title = 2131427414;

			public const int action_container = 2131427561;

			public const int action_context_bar = 2131427450;

			public const int action_delete_event = 2131427602;

			public const int action_divider = 2131427568;

			public const int action_edit_event = 2131427603;

			public const int action_image = 2131427562;

			public const int action_menu_divider = 2131427331;

			public const int action_menu_presenter = 2131427332;

			public const int action_mode_bar = 2131427446;

			public const int action_mode_bar_stub = 2131427445;

			public const int action_mode_close_button = 2131427416;

			public const int action_settings = 2131427604;

			public const int action_text = 2131427563;

			public const int actions = 2131427577;

			public const int activity_chooser_view_content = 2131427417;

			public const int add = 2131427381;

			public const int alertTitle = 2131427437;

			public const int alignBounds = 2131427356;

			public const int alignMargins = 2131427357;

			public const int all = 2131427403;

			public const int always = 2131427390;

			public const int appbar = 2131427584;

			public const int auto = 2131427400;

			public const int basic = 2131427412;

			public const int beginning = 2131427388;

			public const int bottom = 2131427358;

			public const int buttonPanel = 2131427424;

			public const int cancel_action = 2131427565;

			public const int center = 2131427348;

			public const int centerCrop = 2131427349;

			public const int centerInside = 2131427350;

			public const int center_horizontal = 2131427359;

			public const int center_vertical = 2131427360;

			public const int chains = 2131427413;

			public const int checkbox = 2131427440;

			public const int chronometer = 2131427573;

			public const int clip_horizontal = 2131427361;

			public const int clip_vertical = 2131427362;

			public const int collapseActionView = 2131427391;

			public const int colourlistview = 2131427474;

			public const int content = 2131427491;

			public const int contentPanel = 2131427427;

			public const int cropImageView = 2131427475;

			public const int crop_image_menu_crop = 2131427601;

			public const int crop_image_menu_flip = 2131427598;

			public const int crop_image_menu_flip_horizontally = 2131427599;

			public const int crop_image_menu_flip_vertically = 2131427600;

			public const int crop_image_menu_rotate_left = 2131427596;

			public const int crop_image_menu_rotate_right = 2131427597;

			public const int custom = 2131427434;

			public const int customPanel = 2131427433;

			public const int decor_content_parent = 2131427447;

			public const int default_activity_button = 2131427420;

			public const int design_bottom_sheet = 2131427482;

			public const int design_menu_item_action_area = 2131427489;

			public const int design_menu_item_action_area_stub = 2131427488;

			public const int design_menu_item_text = 2131427487;

			public const int design_navigation_view = 2131427486;

			public const int disableHome = 2131427374;

			public const int edit_query = 2131427451;

			public const int end = 2131427363;

			public const int end_padder = 2131427583;

			public const int enterAlways = 2131427395;

			public const int enterAlwaysCollapsed = 2131427396;

			public const int eventDays = 2131427505;

			public const int eventDaysTitle = 2131427501;

			public const int eventDetailsGridLayout = 2131427510;

			public const int eventFullDate = 2131427509;

			public const int eventHours = 2131427506;

			public const int eventHoursTitle = 2131427502;

			public const int eventMinutes = 2131427507;

			public const int eventMinutesHours = 2131427524;

			public const int eventMinutesTitle = 2131427503;

			public const int eventSeconds = 2131427508;

			public const int eventSecondsTitle = 2131427504;

			public const int eventTitle = 2131427500;

			public const int eventTotalDays = 2131427520;

			public const int eventTotalDaysLabel = 2131427519;

			public const int eventTotalHours = 2131427522;

			public const int eventTotalHoursLabel = 2131427521;

			public const int eventTotalMiliSecondsLabel = 2131427527;

			public const int eventTotalMimiSeconds = 2131427528;

			public const int eventTotalMinutesLabel = 2131427523;

			public const int eventTotalMonths = 2131427514;

			public const int eventTotalMonthsLabel = 2131427513;

			public const int eventTotalSeconds = 2131427526;

			public const int eventTotalSecondsLabel = 2131427525;

			public const int eventTotalWeekDays = 2131427518;

			public const int eventTotalWeekDaysLabel = 2131427517;

			public const int eventTotalWeekLabel = 2131427515;

			public const int eventTotalWeeks = 2131427516;

			public const int eventTotalYears = 2131427512;

			public const int eventTotalYearsLabel = 2131427511;

			public const int eventdate = 2131427468;

			public const int eventfontcolour = 2131427493;

			public const int eventlistview = 2131427530;

			public const int eventname = 2131427466;

			public const int eventname_error = 2131427467;

			public const int eventnotificationlistview = 2131427529;

			public const int eventtime = 2131427469;

			public const int eventtime_error = 2131427470;

			public const int eventtimezone = 2131427471;

			public const int exitUntilCollapsed = 2131427397;

			public const int expand_activities_button = 2131427418;

			public const int expanded_menu = 2131427439;

			public const int fab = 2131427588;

			public const int fill = 2131427364;

			public const int fill_horizontal = 2131427365;

			public const int fill_vertical = 2131427366;

			public const int fitCenter = 2131427351;

			public const int @fixed = 2131427405;

			public const int home = 2131427333;

			public const int homeAsUp = 2131427375;

			public const int horizontal = 2131427354;

			public const int icon = 2131427422;

			public const int icon_group = 2131427578;

			public const int ifRoom = 2131427392;

			public const int image = 2131427419;

			public const int info = 2131427574;

			public const int item_touch_helper_previous_elevation = 2131427328;

			public const int largeLabel = 2131427480;

			public const int left = 2131427367;

			public const int line1 = 2131427579;

			public const int line3 = 2131427581;

			public const int listMode = 2131427371;

			public const int list_item = 2131427421;

			public const int main_content = 2131427464;

			public const int masked = 2131427595;

			public const int mdtp_am_label = 2131427554;

			public const int mdtp_ampm_layout = 2131427553;

			public const int mdtp_animator = 2131427537;

			public const int mdtp_cancel = 2131427541;

			public const int mdtp_center_view = 2131427544;

			public const int mdtp_date_picker_day = 2131427535;

			public const int mdtp_date_picker_header = 2131427531;

			public const int mdtp_date_picker_month = 2131427534;

			public const int mdtp_date_picker_month_and_day = 2131427533;

			public const int mdtp_date_picker_year = 2131427536;

			public const int mdtp_day_picker_selected_date_layout = 2131427532;

			public const int mdtp_done_background = 2131427540;

			public const int mdtp_hour_space = 2131427545;

			public const int mdtp_hours = 2131427547;

			public const int mdtp_minutes = 2131427549;

			public const int mdtp_minutes_space = 2131427548;

			public const int mdtp_month_text_view = 2131427560;

			public const int mdtp_ok = 2131427542;

			public const int mdtp_pager = 2131427539;

			public const int mdtp_pm_label = 2131427555;

			public const int mdtp_seconds = 2131427552;

			public const int mdtp_seconds_space = 2131427551;

			public const int mdtp_separator = 2131427546;

			public const int mdtp_separator_seconds = 2131427550;

			public const int mdtp_tabs = 2131427538;

			public const int mdtp_time_display = 2131427543;

			public const int mdtp_time_display_background = 2131427557;

			public const int mdtp_time_picker = 2131427558;

			public const int mdtp_time_picker_dialog = 2131427556;

			public const int mdtp_time_picker_header = 2131427559;

			public const int media_actions = 2131427567;

			public const int middle = 2131427389;

			public const int mini = 2131427404;

			public const int multiply = 2131427382;

			public const int navigation_header_container = 2131427485;

			public const int never = 2131427393;

			public const int newstedScrollView = 2131427492;

			public const int none = 2131427376;

			public const int normal = 2131427372;

			public const int notification_background = 2131427576;

			public const int notification_main_column = 2131427570;

			public const int notification_main_column_container = 2131427569;

			public const int off = 2131427345;

			public const int on = 2131427346;

			public const int onTouch = 2131427347;

			public const int oval = 2131427352;

			public const int packed = 2131427410;

			public const int parallax = 2131427401;

			public const int parent = 2131427407;

			public const int parentPanel = 2131427426;

			public const int pin = 2131427402;

			public const int progress_circular = 2131427334;

			public const int progress_horizontal = 2131427335;

			public const int radio = 2131427442;

			public const int radio_select_item = 2131427591;

			public const int rectangle = 2131427353;

			public const int right = 2131427368;

			public const int right_icon = 2131427575;

			public const int right_side = 2131427571;

			public const int screen = 2131427383;

			public const int scroll = 2131427398;

			public const int scrollIndicatorDown = 2131427432;

			public const int scrollIndicatorUp = 2131427428;

			public const int scrollView = 2131427429;

			public const int scrollable = 2131427406;

			public const int search_badge = 2131427453;

			public const int search_bar = 2131427452;

			public const int search_button = 2131427454;

			public const int search_close_btn = 2131427459;

			public const int search_edit_frame = 2131427455;

			public const int search_go_btn = 2131427461;

			public const int search_mag_icon = 2131427456;

			public const int search_plate = 2131427457;

			public const int search_src_text = 2131427458;

			public const int search_voice_btn = 2131427462;

			public const int select_dialog_listview = 2131427463;

			public const int shortcut = 2131427441;

			public const int showCustom = 2131427377;

			public const int showHome = 2131427378;

			public const int showTitle = 2131427379;

			public const int smallLabel = 2131427479;

			public const int snackbar_action = 2131427484;

			public const int snackbar_text = 2131427483;

			public const int snap = 2131427399;

			public const int spacer = 2131427425;

			public const int split_action_bar = 2131427336;

			public const int spread = 2131427408;

			public const int spread_inside = 2131427411;

			public const int src_atop = 2131427384;

			public const int src_in = 2131427385;

			public const int src_over = 2131427386;

			public const int start = 2131427369;

			public const int status_bar_latest_event_content = 2131427566;

			public const int submenuarrow = 2131427443;

			public const int submit_area = 2131427460;

			public const int swtichBackGroundImage = 2131427496;

			public const int swtichNotificationType = 2131427494;

			public const int tabMode = 2131427373;

			public const int tabs = 2131427586;

			public const int text = 2131427582;

			public const int text2 = 2131427580;

			public const int textBackGroundImageName = 2131427495;

			public const int textItems = 2131427592;

			public const int textName = 2131427472;

			public const int textSpacerNoButtons = 2131427431;

			public const int textSpacerNoTitle = 2131427430;

			public const int textView1 = 2131427589;

			public const int text_input_password_toggle = 2131427490;

			public const int textinput_counter = 2131427340;

			public const int textinput_error = 2131427341;

			public const int time = 2131427572;

			public const int timezonelistview = 2131427593;

			public const int title = 2131427423;

			public const int titleDividerNoCustom = 2131427438;

			public const int title_template = 2131427436;

			public const int toolbar = 2131427585;

			public const int top = 2131427370;

			public const int topPanel = 2131427435;

			public const int touch_outside = 2131427481;

			public const int transition_current_scene = 2131427338;

			public const int transition_scene_layoutid_cache = 2131427339;

			public const int up = 2131427337;

			public const int useLogo = 2131427380;

			public const int vertical = 2131427355;

			public const int viewRecurring = 2131427590;

			public const int view_offset_helper = 2131427342;

			public const int viewpager = 2131427587;

			public const int visible = 2131427594;

			public const int withText = 2131427394;

			public const int wrap = 2131427409;

			public const int wrap_content = 2131427387;


			public const int backgroundLayout = 2131427605;

			public const int background_image_choice_on_off_switch = 2131427606;

			public const int context_menu_item_about = 2131427607;

			public const int delete_event = 2131427608;

			public const int edit_date_edittext = 2131427609;

			public const int edit_event = 2131427610;

			public const int edit_event_grid_layout = 2131427611;

			public const int edit_event_label = 2131427612;

			public const int edit_notification_on_off_switch = 2131427613;

			public const int edit_time_edittext = 2131427614;

			public const int eventImageBackground = 2131427615;

			public const int event_detail_layout = 2131427616;

			public const int events_list = 2131427617;

			public const int font_colour_edittext = 2131427618;

			public const int selected_image_view = 2131427619;

			public const int selected_timezone_edit = 2131427620;			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			public const int abc_config_activityDefaultDur = 2131558400;

			public const int abc_config_activityShortDur = 2131558401;

			public const int app_bar_elevation_anim_duration = 2131558405;

			public const int bottom_sheet_slide_duration = 2131558406;

			public const int cancel_button_image_alpha = 2131558402;

			public const int design_snackbar_text_max_lines = 2131558404;

			public const int hide_password_duration = 2131558407;

			public const int show_password_duration = 2131558408;

			public const int status_bar_notification_info_maxnum = 2131558403;
			
			static Integer() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Layout {
			
			public const int abc_action_bar_title_item = 2130968576;

			public const int abc_action_bar_up_container = 2130968577;

			public const int abc_action_bar_view_list_nav_layout = 2130968578;

			public const int abc_action_menu_item_layout = 2130968579;

			public const int abc_action_menu_layout = 2130968580;

			public const int abc_action_mode_bar = 2130968581;

			public const int abc_action_mode_close_item_material = 2130968582;

			public const int abc_activity_chooser_view = 2130968583;

			public const int abc_activity_chooser_view_list_item = 2130968584;

			public const int abc_alert_dialog_button_bar_material = 2130968585;

			public const int abc_alert_dialog_material = 2130968586;

			public const int abc_alert_dialog_title_material = 2130968587;

			public const int abc_dialog_title_material = 2130968588;

			public const int abc_expanded_menu_layout = 2130968589;

			public const int abc_list_menu_item_checkbox = 2130968590;

			public const int abc_list_menu_item_icon = 2130968591;

			public const int abc_list_menu_item_layout = 2130968592;

			public const int abc_list_menu_item_radio = 2130968593;

			public const int abc_popup_menu_header_item_layout = 2130968594;

			public const int abc_popup_menu_item_layout = 2130968595;

			public const int abc_screen_content_include = 2130968596;

			public const int abc_screen_simple = 2130968597;

			public const int abc_screen_simple_overlay_action_mode = 2130968598;

			public const int abc_screen_toolbar = 2130968599;

			public const int abc_search_dropdown_item_icons_2line = 2130968600;

			public const int abc_search_view = 2130968601;

			public const int abc_select_dialog_material = 2130968602;

			public const int AboutView = 2130968603;

			public const int AddEventView = 2130968604;

			public const int ColourSelectorFragmentDialog = 2130968605;

			public const int crop_image_activity = 2130968606;

			public const int crop_image_view = 2130968607;

			public const int design_bottom_navigation_item = 2130968608;

			public const int design_bottom_sheet_dialog = 2130968609;

			public const int design_layout_snackbar = 2130968610;

			public const int design_layout_snackbar_include = 2130968611;

			public const int design_layout_tab_icon = 2130968612;

			public const int design_layout_tab_text = 2130968613;

			public const int design_menu_item_action_area = 2130968614;

			public const int design_navigation_item = 2130968615;

			public const int design_navigation_item_header = 2130968616;

			public const int design_navigation_item_separator = 2130968617;

			public const int design_navigation_item_subheader = 2130968618;

			public const int design_navigation_menu = 2130968619;

			public const int design_navigation_menu_item = 2130968620;

			public const int design_text_input_password_icon = 2130968621;

			public const int EditEventView = 2130968622;

			public const int EventDetailView = 2130968623;

			public const int EventNotificationSelectorFragmentDialog = 2130968624;

			public const int FutureEventsFragment = 2130968625;

			public const int mdtp_date_picker_dialog = 2130968626;

			public const int mdtp_date_picker_dialog_v2 = 2130968627;

			public const int mdtp_date_picker_header_view = 2130968628;

			public const int mdtp_date_picker_header_view_v2 = 2130968629;

			public const int mdtp_date_picker_selected_date = 2130968630;

			public const int mdtp_date_picker_selected_date_v2 = 2130968631;

			public const int mdtp_date_picker_view_animator = 2130968632;

			public const int mdtp_date_picker_view_animator_v2 = 2130968633;

			public const int mdtp_date_time_picker_dialog = 2130968634;

			public const int mdtp_done_button = 2130968635;

			public const int mdtp_time_header_label = 2130968636;

			public const int mdtp_time_picker_dialog = 2130968637;

			public const int mdtp_time_picker_dialog_v2 = 2130968638;

			public const int mdtp_time_title_view = 2130968639;

			public const int mdtp_time_title_view_v2 = 2130968640;

			public const int mdtp_year_label_text_view = 2130968641;

			public const int notification_action = 2130968642;

			public const int notification_action_tombstone = 2130968643;

			public const int notification_media_action = 2130968644;

			public const int notification_media_cancel_action = 2130968645;

			public const int notification_template_big_media = 2130968646;

			public const int notification_template_big_media_custom = 2130968647;

			public const int notification_template_big_media_narrow = 2130968648;

			public const int notification_template_big_media_narrow_custom = 2130968649;

			public const int notification_template_custom_big = 2130968650;

			public const int notification_template_icon_group = 2130968651;

			public const int notification_template_lines_media = 2130968652;

			public const int notification_template_media = 2130968653;

			public const int notification_template_media_custom = 2130968654;

			public const int notification_template_part_chronometer = 2130968655;

			public const int notification_template_part_time = 2130968656;

			public const int PastEventsFragment = 2130968657;

			public const int RootView = 2130968658;

			public const int select_dialog_item_material = 2130968659;

			public const int select_dialog_multichoice_material = 2130968660;

			public const int select_dialog_singlechoice_material = 2130968661;

			public const int SplashScreen = 2130968662;

			public const int support_simple_spinner_dropdown_item = 2130968663;

			public const int template_listitem_about = 2130968664;

			public const int template_listitem_about_item = 2130968665;

			public const int template_listitem_colour = 2130968666;

			public const int template_listitem_event = 2130968667;

			public const int template_listitem_event_dummy = 2130968668;

			public const int template_listitem_notification = 2130968669;

			public const int template_listitem_timezone = 2130968670;

			public const int TimeZoneSelectorFragementDialog = 2130968671;

			public const int toolbar_actionbar = 2130968672;


			public const int AboutGroupHeaderItemLayout = 2130968673;

			public const int AboutItemLayout = 2130968674;

			public const int DummyEmptyViewItem = 2130968675;

			public const int ListItem = 2130968676;

			public const int edit_event_view = 2130968677;

			public const int event_detail_view = 2130968678;

			public const int fragment_colour_selector = 2130968679;

			public const int fragment_event_notification_selector = 2130968680;

			public const int fragment_timezone_selector = 2130968681;

			public const int future_events = 2130968682;

			public const int past_events = 2130968683;			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			public const int crop_image_menu = 2131623936;

			public const int event_menu = 2131623937;

			public const int root_menu = 2131623938;


			public const int RootMenu = 2131623939;

			public const int menu_event_detail = 2131623940;			
			static Menu() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class Mipmap {
			
			public const int ic_launcher = 2130903040;
			
			static Mipmap() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public partial class String {
			
			public const int abc_action_bar_home_description = 2131165230;

			public const int abc_action_bar_home_description_format = 2131165231;

			public const int abc_action_bar_home_subtitle_description_format = 2131165232;

			public const int abc_action_bar_up_description = 2131165233;

			public const int abc_action_menu_overflow_description = 2131165234;

			public const int abc_action_mode_done = 2131165235;

			public const int abc_activity_chooser_view_see_all = 2131165236;

			public const int abc_activitychooserview_choose_application = 2131165237;

			public const int abc_capital_off = 2131165238;

			public const int abc_capital_on = 2131165239;

			public const int abc_font_family_body_1_material = 2131165251;

			public const int abc_font_family_body_2_material = 2131165252;

			public const int abc_font_family_button_material = 2131165253;

			public const int abc_font_family_caption_material = 2131165254;

			public const int abc_font_family_display_1_material = 2131165255;

			public const int abc_font_family_display_2_material = 2131165256;

			public const int abc_font_family_display_3_material = 2131165257;

			public const int abc_font_family_display_4_material = 2131165258;

			public const int abc_font_family_headline_material = 2131165259;

			public const int abc_font_family_menu_material = 2131165260;

			public const int abc_font_family_subhead_material = 2131165261;

			public const int abc_font_family_title_material = 2131165262;

			public const int abc_search_hint = 2131165240;

			public const int abc_searchview_description_clear = 2131165241;

			public const int abc_searchview_description_query = 2131165242;

			public const int abc_searchview_description_search = 2131165243;

			public const int abc_searchview_description_submit = 2131165244;

			public const int abc_searchview_description_voice = 2131165245;

			public const int abc_shareactionprovider_share_with = 2131165246;

			public const int abc_shareactionprovider_share_with_application = 2131165247;

			public const int abc_toolbar_collapse_description = 2131165248;

			public const int appbar_scrolling_view_behavior = 2131165263;

			public const int bottom_sheet_behavior = 2131165264;

			public const int character_counter_pattern = 2131165265;

			public const int crop_image_activity_title = 2131165222;

			public const int crop_image_menu_crop = 2131165223;

			public const int crop_image_menu_flip = 2131165224;

			public const int crop_image_menu_flip_horizontally = 2131165225;

			public const int crop_image_menu_flip_vertically = 2131165226;

			public const int crop_image_menu_rotate_left = 2131165227;

			public const int crop_image_menu_rotate_right = 2131165228;

			public const int fab_scroll_shrink_grow_autohide_behavior = 2131165272;

			public const int fab_scroll_translation_autohide_behavior = 2131165273;

			public const int library_name = 2131165271;

			public const int mdtp_am = 2131165199;

			public const int mdtp_ampm_circle_radius_multiplier = 2131165200;

			public const int mdtp_cancel = 2131165197;

			public const int mdtp_circle_radius_multiplier = 2131165201;

			public const int mdtp_circle_radius_multiplier_24HourMode = 2131165202;

			public const int mdtp_date = 2131165203;

			public const int mdtp_date_v1_monthyear = 2131165184;

			public const int mdtp_date_v2_daymonthyear = 2131165185;

			public const int mdtp_day_of_week_label_typeface = 2131165198;

			public const int mdtp_day_picker_description = 2131165186;

			public const int mdtp_deleted_key = 2131165187;

			public const int mdtp_done_label = 2131165188;

			public const int mdtp_hour_picker_description = 2131165189;

			public const int mdtp_item_is_selected = 2131165190;

			public const int mdtp_minute_picker_description = 2131165191;

			public const int mdtp_numbers_radius_multiplier_inner = 2131165204;

			public const int mdtp_numbers_radius_multiplier_normal = 2131165205;

			public const int mdtp_numbers_radius_multiplier_outer = 2131165206;

			public const int mdtp_ok = 2131165207;

			public const int mdtp_pm = 2131165208;

			public const int mdtp_radial_numbers_typeface = 2131165209;

			public const int mdtp_sans_serif = 2131165210;

			public const int mdtp_second_picker_description = 2131165211;

			public const int mdtp_select_day = 2131165192;

			public const int mdtp_select_hours = 2131165193;

			public const int mdtp_select_minutes = 2131165194;

			public const int mdtp_select_seconds = 2131165212;

			public const int mdtp_select_year = 2131165195;

			public const int mdtp_selection_radius_multiplier = 2131165213;

			public const int mdtp_text_size_multiplier_inner = 2131165214;

			public const int mdtp_text_size_multiplier_inner_v2 = 2131165215;

			public const int mdtp_text_size_multiplier_normal = 2131165216;

			public const int mdtp_text_size_multiplier_outer = 2131165217;

			public const int mdtp_text_size_multiplier_outer_v2 = 2131165218;

			public const int mdtp_time = 2131165219;

			public const int mdtp_time_placeholder = 2131165220;

			public const int mdtp_time_separator = 2131165221;

			public const int mdtp_year_picker_description = 2131165196;

			public const int password_toggle_content_description = 2131165266;

			public const int path_password_eye = 2131165267;

			public const int path_password_eye_mask_strike_through = 2131165268;

			public const int path_password_eye_mask_visible = 2131165269;

			public const int path_password_strike_through = 2131165270;

			public const int pick_image_intent_chooser_title = 2131165229;

			public const int search_menu_title = 2131165249;

			public const int status_bar_notification_info_overflow = 2131165250;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
