using PipeStudio;

namespace CalsaRix
{
    /// <summary>
    /// The languages and the language folder of PipeStudio, whose files this program edits.
    /// </summary>
    public class TraductorUtils : PipeEnum
    {
        public static string FOLDER_LANGUAGE_DIR => PipeStatic.FOLDER_LANGUAGE_DIR;
    }
}
