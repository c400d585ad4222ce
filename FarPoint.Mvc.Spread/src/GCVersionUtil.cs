using Microsoft.Win32;

    internal static class GCVersionUtil
    {
        public const string AssemblyCompany_Name = "GrapeCity Inc.";

        /// <summary>
        /// Private and used only inside the notices below; because every member is const, the
        /// joined strings are fixed when this assembly compiles.
        /// </summary>
        private const string YEAR_RELEASE = "2017";
       
        public const string Spread_AssemblyCopyright = "Copyright © 2009-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string SpreadDesigner_AssemblyCopyright = "Copyright © 2002-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string SpreadExtender_AssemblyCopyright = "Copyright © 2002-" + YEAR_RELEASE + " GrapeCity Inc.";

        /// <summary>
        /// Also spliced into SPREAD_PATH_INSTALL, so changing it moves that path;
        /// ProductFileVersion is a separate constant and has to be edited on its own if the two
        /// should stay equal.
        /// </summary>
        public const string ProductVersion = "10.40.20172.0";
        public const string ProductFileVersion = "10.40.20172.0";

        public const string Ribbon_AssemblyCopyright = "Copyright © 2003-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string FarPoint_PluginCalendar_AssemblyCopyright = "Copyright © 2002-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string FarPoint_CalcEngine_AssemblyCopyright = "Copyright © 2003-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string FarPoint_Win_Chart_AssemblyCopyright = "Copyright © 2007-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string FarPoint_Win_Spread_AssemblyCopyright = "Copyright © 2002-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string FarPoint_Win_TextRenderer_AssemblyCopyright = "Copyright © 2006-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string FarPoint_Win_AssemblyCopyright = "Copyright © 2002-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string FarPoint_Win_Spread_Design_Time_AssemblyCopyright = "Copyright © 2004-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string FarPoint_Win_Design_AssemblyCopyright = "Copyright © 2004-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string FarPoint_Win_Spread_Html_AssemblyCopyright = "Copyright © 2004-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string GrapeCity_Win_PluginInputMan_AssemblyCopyright = "Copyright © 2004-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string FarPoint_Win_Ink_AssemblyCopyright = "Copyright © 2005-" + YEAR_RELEASE + " GrapeCity Inc.";
        public const string FarPoint_Localization_AssemblyCopyright = "Copyright © 2004-" + YEAR_RELEASE + " GrapeCity Inc.";
        /// <summary>
        /// Verbatim strings keep the backslashes literal, giving a relative path made of a name
        /// segment, then v followed by ProductVersion, then InstallDir.
        /// </summary>
        public const string SPREAD_PATH_INSTALL = @"FarPoint.Win.Spread\v" + ProductVersion + @"\InstallDir";
    }
