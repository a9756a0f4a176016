/*
 * Checks the translation lookup: RiempiTraduction fills the dictionary for the chosen i_language
 * from its language file, and GET_String maps keys through it. Each test sets the language and
 * reloads first, because the singleton keeps whatever the previous test left.
 */
using System.IO;
using PipeStudio;
using Xunit;

namespace PipeStudio.Tests
{
    public class TranslationTests
    {
        static TranslationTests() => TestHost.Prepare();

        [Fact]
        public void KnownKeyIsTranslatedFromEnglishFile()
        {
            RAM_Globale.Instance.i_language = PipeEnum.SW_LANGUAGE.EN;
            // Changing i_language alone does not change lookups; the dictionary must be reloaded.
            RAM_Globale.Instance.RiempiTraduction();

            Assert.Equal("Length", PipeFunction.GET_String("_Lunghezza"));
            // A key ending in ':' falls back to the key without it.
            Assert.Equal("Length:", PipeFunction.GET_String("_Lunghezza:"));
        }

        [Fact]
        public void UnknownKeyComesBackAsItIs()
        {
            RAM_Globale.Instance.i_language = PipeEnum.SW_LANGUAGE.EN;
            RAM_Globale.Instance.RiempiTraduction();

            Assert.Equal("_No such key anywhere", PipeFunction.GET_String("_No such key anywhere"));
        }

        [Fact]
        public void MissingLanguageFileLeavesKeysUntranslated()
        {
            string file = Path.Combine(PipeStatic.FOLDER_WORKING_DIR, "language", "it.xml");
            // Moving the Italian file aside makes loading find nothing, so the dictionary ends up
            // empty.
            File.Move(file, file + ".away");
            try
            {
                RAM_Globale.Instance.i_language = PipeEnum.SW_LANGUAGE.IT;
                RAM_Globale.Instance.RiempiTraduction();

                Assert.Empty(RAM_Globale.Instance.Dictionary);
                Assert.Equal("_Lunghezza", PipeFunction.GET_String("_Lunghezza"));
            }
            finally
            {
                // Runs even when an assert fails, putting the file back and reloading English for
                // the later tests.
                File.Move(file + ".away", file);
                RAM_Globale.Instance.i_language = PipeEnum.SW_LANGUAGE.EN;
                RAM_Globale.Instance.RiempiTraduction();
            }
        }
    }
}
