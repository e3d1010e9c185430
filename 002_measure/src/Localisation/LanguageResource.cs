using System.Resources;
using System.Globalization;
using measure.Properties;
using System;
using System.Linq;

namespace measure.Localisation
{
	/// <summary>
	/// Maintains application resources for different cultures (languages)
	/// and allows changing culture in the middle of application run.
	/// </summary>
	public class LanguageResource
	{
		//<summary>
		//List of cultures that the application supports
		//</summary>
		public static readonly CultureInfo[] cultures = new CultureInfo[] {
			CultureInfo.CreateSpecificCulture("en-US"),
			CultureInfo.CreateSpecificCulture("es-ES")
		};

		//<summary>
		//Resource manager used to load strings from resource file.
		//</summary>
		private static ResourceManager resourceManager;

		//<summary>
		//Currently selected culture.
		//</summary>
		public static CultureInfo GetCurrentCulture
		{
			get { return currentCulture; }
		}
		private static CultureInfo currentCulture;

		//<summary>
		//Static constructor for initializing critical resources.
		//</summary>
        static LanguageResource()
        {
			// Resource files are read from a "Localisation" folder relative to the working
			// directory, not the executable path.
			resourceManager = ResourceManager.CreateFileBasedResourceManager("strings", "Localisation", null);
			resourceManager = ResourceManager.CreateFileBasedResourceManager("strings", "Localisation", null);
			// Must run after the resource manager is created so lookups made right after
			// initialisation have both a manager and a culture.
			SetCulture(measure.Properties.Settings.Default.AppLanguage);

		}

        //<summary>
        //Changes the application culture
        //</summary>
        //<param name="isoCode">The two-letter ISO language code of the culture.</param>
        private static void SetCulture(string isoCode)
        {
			// Throws InvalidOperationException when no supported culture has this two-letter code.
			// Because the static constructor calls this with the saved setting, an unknown stored
			// language makes the whole class fail to initialise.
			SetCulture(cultures.First<CultureInfo>(c => c.TwoLetterISOLanguageName == isoCode));
        }

        //<summary>
        //Changes the application culture
        //</summary>
        //<param name="c">The CultureInfo object that specifies the culture.</param>
        public static void SetCulture(CultureInfo c)
		{
			try
			{
				// Only the instances in the cultures array are accepted; any other CultureInfo is
				// rejected before the saved setting is touched.
				if (!cultures.Contains<CultureInfo>(c))
				{
					throw new Exception("Illegal culture object used: " + c);
				}

				currentCulture = c;

				// Persists the choice so the next start restores it through the static
				// constructor.
				Properties.Settings.Default.AppLanguage = c.TwoLetterISOLanguageName;
				Properties.Settings.Default.Save();
			}
			catch (Exception ex)
			{
				Program.LogError("Setting culture failed: " + ex.Message);
				// Rethrown after logging, so callers still see the failure.
				throw;
			}
		}

		//<summary>
		//Gets the string in English for a resource key.
		//</summary>
		//<param name="key">Key of the requested resource.</param>
		//<returns>String resource value or NO KEY string.</returns>
		public static string GetEnglishString(string key)
        {
			// Relies on English being the first entry in cultures.
			return GetString(key, cultures[0]);
        }

		//<summary>
		//Gets a string for a resource key.
		//</summary>
		//<param name="key">Key of the requested resource.</param>
		//<returns>String resource value or NO KEY string.</returns>
		public static string GetString(string key)
		{
			return GetString(key, currentCulture);
		}

		private static string GetString(string key, CultureInfo c)
		{
			try
			{
				string result = resourceManager.GetString(key, c);
				// An empty resource value is treated the same as a missing key.
				if (result == null || result == "") throw new Exception();
				return result;
			}
			catch (Exception e)
			{
				Program.LogError("Resource manager exception. Key: " + key + "\r\n" + e.Message);

				// Never throws for a bad key; the placeholder text ends up in the UI or report
				// instead, which makes missing keys visible.
				return "NO KEY: " + key;
			}
		}

		public static void Main()
        {
			resourceManager = ResourceManager.CreateFileBasedResourceManager("strings", "Localisation", null);
			Console.Out.WriteLine(resourceManager.GetString("cancel", new CultureInfo("en-US")));
			Console.Out.WriteLine(resourceManager.GetString("cancel", new CultureInfo("es-ES")));

			Console.Out.WriteLine(Properties.Settings.Default.AppLanguage);

            Properties.Settings.Default.AppLanguage = "et";
            Properties.Settings.Default.Save();
        }
	}
}
