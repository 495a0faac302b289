namespace ELTATIX.Domains {

    /// <summary>
    /// The defaults and the main settings together, as DATA writes them to and reads them from
    /// the local settings file.
    /// </summary>
    public class DefaultSettings
    {
        public DefFeedsSet def_f_set;
        public DefNotifiesSet def_n_set;
        public MainSet main_set;

        public DefaultSettings()
        {

        }

        public DefaultSettings(DefFeedsSet n_def_f_set, DefNotifiesSet n_def_n_set, MainSet n_main_set)
        {
            def_f_set = n_def_f_set;
            def_n_set = n_def_n_set;
            main_set = n_main_set;
        }
    }
}
