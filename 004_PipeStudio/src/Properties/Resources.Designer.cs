namespace PipeStudio.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("PipeStudio.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        private static global::System.Drawing.Bitmap GetBitmap(string name)
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name, Culture);
        }

        internal static global::System.Drawing.Bitmap C_Hole => GetBitmap("C_Hole");

        internal static global::System.Drawing.Bitmap DataBaseRead1 => GetBitmap("DataBaseRead1");

        internal static global::System.Drawing.Bitmap DataBaseWrite1 => GetBitmap("DataBaseWrite1");

        internal static global::System.Drawing.Bitmap ExportSolution => GetBitmap("ExportSolution");

        internal static global::System.Drawing.Bitmap ImportSolution => GetBitmap("ImportSolution");

        internal static global::System.Drawing.Bitmap LogoFA100 => GetBitmap("LogoFA100");

        internal static global::System.Drawing.Bitmap LogoFA100_BETA => GetBitmap("LogoFA100_BETA");

        internal static global::System.Drawing.Bitmap LogoFAstudio => GetBitmap("LogoFAstudio");

        internal static global::System.Drawing.Bitmap add_hole_centered => GetBitmap("add_hole_centered");

        internal static global::System.Drawing.Bitmap add_hole_end => GetBitmap("add_hole_end");

        internal static global::System.Drawing.Bitmap add_hole_equi => GetBitmap("add_hole_equi");

        internal static global::System.Drawing.Bitmap add_hole_start => GetBitmap("add_hole_start");

        internal static global::System.Drawing.Bitmap alert_red => GetBitmap("alert_red");

        internal static global::System.Drawing.Bitmap button_CLOSE => GetBitmap("button_CLOSE");

        internal static global::System.Drawing.Bitmap button_FF => GetBitmap("button_FF");

        internal static global::System.Drawing.Bitmap button_LOCK => GetBitmap("button_LOCK");

        internal static global::System.Drawing.Bitmap button_RW => GetBitmap("button_RW");

        internal static global::System.Drawing.Bitmap button_UNLOCK => GetBitmap("button_UNLOCK");

        internal static global::System.Drawing.Bitmap button_add_cart => GetBitmap("button_add_cart");

        internal static global::System.Drawing.Bitmap button_add_new => GetBitmap("button_add_new");

        internal static global::System.Drawing.Bitmap button_calc => GetBitmap("button_calc");

        internal static global::System.Drawing.Bitmap button_calc_gray => GetBitmap("button_calc_gray");

        internal static global::System.Drawing.Bitmap button_calc_stop => GetBitmap("button_calc_stop");

        internal static global::System.Drawing.Bitmap button_cart => GetBitmap("button_cart");

        internal static global::System.Drawing.Bitmap button_clear => GetBitmap("button_clear");

        internal static global::System.Drawing.Bitmap button_clear_img => GetBitmap("button_clear_img");

        internal static global::System.Drawing.Bitmap button_designer => GetBitmap("button_designer");

        internal static global::System.Drawing.Bitmap button_designer_READ => GetBitmap("button_designer_READ");

        internal static global::System.Drawing.Bitmap button_drill => GetBitmap("button_drill");

        internal static global::System.Drawing.Bitmap button_file => GetBitmap("button_file");

        internal static global::System.Drawing.Bitmap button_folder1 => GetBitmap("button_folder1");

        internal static global::System.Drawing.Bitmap button_info => GetBitmap("button_info");

        internal static global::System.Drawing.Bitmap button_menu => GetBitmap("button_menu");

        internal static global::System.Drawing.Bitmap button_menu_R => GetBitmap("button_menu_R");

        internal static global::System.Drawing.Bitmap button_move_down => GetBitmap("button_move_down");

        internal static global::System.Drawing.Bitmap button_move_up => GetBitmap("button_move_up");

        internal static global::System.Drawing.Bitmap button_open_WH1 => GetBitmap("button_open_WH1");

        internal static global::System.Drawing.Bitmap button_print => GetBitmap("button_print");

        internal static global::System.Drawing.Bitmap button_read => GetBitmap("button_read");

        internal static global::System.Drawing.Bitmap button_read_disabled => GetBitmap("button_read_disabled");

        internal static global::System.Drawing.Bitmap button_realtime => GetBitmap("button_realtime");

        internal static global::System.Drawing.Bitmap button_remote1 => GetBitmap("button_remote1");

        internal static global::System.Drawing.Bitmap button_save_doc => GetBitmap("button_save_doc");

        internal static global::System.Drawing.Bitmap button_save_xls => GetBitmap("button_save_xls");

        internal static global::System.Drawing.Bitmap button_set => GetBitmap("button_set");

        internal static global::System.Drawing.Bitmap button_setting_calc => GetBitmap("button_setting_calc");

        internal static global::System.Drawing.Bitmap button_settings_ip => GetBitmap("button_settings_ip");

        internal static global::System.Drawing.Bitmap button_shot => GetBitmap("button_shot");

        internal static global::System.Drawing.Bitmap button_switch_cart => GetBitmap("button_switch_cart");

        internal static global::System.Drawing.Bitmap button_switch_detector => GetBitmap("button_switch_detector");

        internal static global::System.Drawing.Bitmap button_switch_dia => GetBitmap("button_switch_dia");

        internal static global::System.Drawing.Bitmap button_switch_io => GetBitmap("button_switch_io");

        internal static global::System.Drawing.Bitmap button_switch_list => GetBitmap("button_switch_list");

        internal static global::System.Drawing.Bitmap button_switch_options => GetBitmap("button_switch_options");

        internal static global::System.Drawing.Bitmap button_switch_view => GetBitmap("button_switch_view");

        internal static global::System.Drawing.Bitmap button_table => GetBitmap("button_table");

        internal static global::System.Drawing.Bitmap button_temperature => GetBitmap("button_temperature");

        internal static global::System.Drawing.Bitmap button_write => GetBitmap("button_write");

        internal static global::System.Drawing.Bitmap button_write_cal => GetBitmap("button_write_cal");

        internal static global::System.Drawing.Bitmap button_write_disabled => GetBitmap("button_write_disabled");

        internal static global::System.Drawing.Bitmap calc_hole => GetBitmap("calc_hole");

        internal static global::System.Drawing.Bitmap calc_hole_dust_green_A => GetBitmap("calc_hole_dust_green_A");

        internal static global::System.Drawing.Bitmap calc_hole_dust_green_B => GetBitmap("calc_hole_dust_green_B");

        internal static global::System.Drawing.Bitmap calc_hole_dust_green_C => GetBitmap("calc_hole_dust_green_C");

        internal static global::System.Drawing.Bitmap calc_hole_dust_lime => GetBitmap("calc_hole_dust_lime");

        internal static global::System.Drawing.Bitmap calc_hole_dust_orange => GetBitmap("calc_hole_dust_orange");

        internal static global::System.Drawing.Bitmap calc_hole_dust_red => GetBitmap("calc_hole_dust_red");

        internal static global::System.Drawing.Bitmap calc_hole_dust_yellow => GetBitmap("calc_hole_dust_yellow");

        internal static global::System.Drawing.Bitmap calc_hole_dust_yellow_A => GetBitmap("calc_hole_dust_yellow_A");

        internal static global::System.Drawing.Bitmap calc_hole_dust_yellow_B => GetBitmap("calc_hole_dust_yellow_B");

        internal static global::System.Drawing.Bitmap calc_hole_dust_yellow_C => GetBitmap("calc_hole_dust_yellow_C");

        internal static global::System.Drawing.Bitmap cat_17250019050 => GetBitmap("cat_17250019050");

        internal static global::System.Drawing.Bitmap cat_2510025 => GetBitmap("cat_2510025");

        internal static global::System.Drawing.Bitmap cat_4084ABS => GetBitmap("cat_4084ABS");

        internal static global::System.Drawing.Bitmap cat_4134ABS => GetBitmap("cat_4134ABS");

        internal static global::System.Drawing.Bitmap cat_4136ABS => GetBitmap("cat_4136ABS");

        internal static global::System.Drawing.Bitmap cat_504F075ABS => GetBitmap("cat_504F075ABS");

        internal static global::System.Drawing.Bitmap cat_AAD12025CRS => GetBitmap("cat_AAD12025CRS");

        internal static global::System.Drawing.Bitmap cat_ASO15025CRS => GetBitmap("cat_ASO15025CRS");

        internal static global::System.Drawing.Bitmap cat_CAPKIT2510SR => GetBitmap("cat_CAPKIT2510SR");

        internal static global::System.Drawing.Bitmap cat_FA100 => GetBitmap("cat_FA100");

        internal static global::System.Drawing.Bitmap cat_FAD100 => GetBitmap("cat_FAD100");

        internal static global::System.Drawing.Bitmap cat_GC025 => GetBitmap("cat_GC025");

        internal static global::System.Drawing.Bitmap cat_LABEL23X10 => GetBitmap("cat_LABEL23X10");

        internal static global::System.Drawing.Bitmap cat_MPE1008025M_R => GetBitmap("cat_MPE1008025M_R");

        internal static global::System.Drawing.Bitmap cat_MS025 => GetBitmap("cat_MS025");

        internal static global::System.Drawing.Bitmap cat_SABE300250RS => GetBitmap("cat_SABE300250RS");

        internal static global::System.Drawing.Bitmap cat_SACA700250RS => GetBitmap("cat_SACA700250RS");

        internal static global::System.Drawing.Bitmap cat_SAEY500250RS => GetBitmap("cat_SAEY500250RS");

        internal static global::System.Drawing.Bitmap cat_SASO100250RS => GetBitmap("cat_SASO100250RS");

        internal static global::System.Drawing.Bitmap cat_SATE400250RS => GetBitmap("cat_SATE400250RS");

        internal static global::System.Drawing.Bitmap cat_SAUN800250RS => GetBitmap("cat_SAUN800250RS");

        internal static global::System.Drawing.Bitmap cat_SGLUEN0250 => GetBitmap("cat_SGLUEN0250");

        internal static global::System.Drawing.Bitmap cat_SGLUEN0500 => GetBitmap("cat_SGLUEN0500");

        internal static global::System.Drawing.Bitmap cat_STS25REDK => GetBitmap("cat_STS25REDK");

        internal static global::System.Drawing.Bitmap cat_TP025C => GetBitmap("cat_TP025C");

        internal static global::System.Drawing.Bitmap cat_TUBOABS0250M => GetBitmap("cat_TUBOABS0250M");

        internal static global::System.Drawing.Bitmap cat_WT025 => GetBitmap("cat_WT025");

        internal static global::System.Drawing.Bitmap com_ANALOG_LOOP => GetBitmap("com_ANALOG_LOOP");

        internal static global::System.Drawing.Bitmap com_RELAY => GetBitmap("com_RELAY");

        internal static global::System.Drawing.Bitmap designer_roof => GetBitmap("designer_roof");

        internal static global::System.Drawing.Bitmap detector => GetBitmap("detector");

        internal static global::System.Drawing.Bitmap detector2 => GetBitmap("detector2");

        internal static global::System.Drawing.Bitmap egg => GetBitmap("egg");

        internal static global::System.Drawing.Bitmap event_book => GetBitmap("event_book");

        internal static global::System.Drawing.Bitmap event_mail => GetBitmap("event_mail");

        internal static global::System.Drawing.Bitmap event_phone => GetBitmap("event_phone");

        internal static global::System.Drawing.Bitmap flag_ALARM => GetBitmap("flag_ALARM");

        internal static global::System.Drawing.Bitmap flag_CUSTOM => GetBitmap("flag_CUSTOM");

        internal static global::System.Drawing.Bitmap flag_WARNING => GetBitmap("flag_WARNING");

        internal static global::System.Drawing.Bitmap flag_unset => GetBitmap("flag_unset");

        internal static global::System.Drawing.Bitmap gnd => GetBitmap("gnd");

        internal static global::System.Drawing.Bitmap gnd_selected => GetBitmap("gnd_selected");

        internal static global::System.Drawing.Bitmap lexan => GetBitmap("lexan");

        internal static global::System.Drawing.Bitmap plan => GetBitmap("plan");

        internal static global::System.Drawing.Bitmap plan_add => GetBitmap("plan_add");

        internal static global::System.Drawing.Bitmap plan_selected => GetBitmap("plan_selected");

        internal static global::System.Drawing.Bitmap realtime_start => GetBitmap("realtime_start");

        internal static global::System.Drawing.Bitmap realtime_stop => GetBitmap("realtime_stop");

        internal static global::System.Drawing.Bitmap sensor_FA100 => GetBitmap("sensor_FA100");

        internal static global::System.Drawing.Bitmap sensor_add_new => GetBitmap("sensor_add_new");

        internal static global::System.Drawing.Bitmap sensor_alert => GetBitmap("sensor_alert");

        internal static global::System.Drawing.Bitmap settings_update_ERR => GetBitmap("settings_update_ERR");

        internal static global::System.Drawing.Bitmap settings_update_OK => GetBitmap("settings_update_OK");

        internal static global::System.Drawing.Bitmap settings_update_READY => GetBitmap("settings_update_READY");

        internal static global::System.Drawing.Bitmap settings_update_download => GetBitmap("settings_update_download");

        internal static global::System.Drawing.Bitmap settings_update_empty => GetBitmap("settings_update_empty");

        internal static global::System.Drawing.Bitmap settings_update_find => GetBitmap("settings_update_find");

        internal static global::System.Drawing.Bitmap settings_update_install => GetBitmap("settings_update_install");

        internal static global::System.Drawing.Bitmap splitter__settings => GetBitmap("splitter__settings");

        internal static global::System.Drawing.Bitmap splitter__settings_closed => GetBitmap("splitter__settings_closed");

        internal static global::System.Drawing.Bitmap splitter__settings_open => GetBitmap("splitter__settings_open");
    }
}
