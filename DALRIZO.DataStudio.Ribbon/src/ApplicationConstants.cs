namespace DALRIZO.DataStudio.Ribbon
{
    public class ApplicationConstants
    {
        public static readonly string ApplicationShortName = "DataStudio";
        public static readonly string ApplicationFullName = "Zennotor Data Studio";
        public static readonly string ProjectExtention = ".dsproj";
        /// <summary>
        /// Dialog filter in "description|pattern" form. It yields "Zennotor Data Studio Project
        /// Files|*.dsproj".
        /// </summary>
        public static readonly string OpenProjectDlgFilter = string.Format("{0} Project Files|*{1}", ApplicationFullName, ProjectExtention);
    }
}
