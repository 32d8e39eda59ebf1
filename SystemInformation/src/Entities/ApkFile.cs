/*
 * Inspects an APK archive by walking its zip entries once. The constructor records each distinct
 * app framework recognized from entry names and the first app engine recognized, and for Unity and
 * Cordova it reads that engine's version from the same open archive. Until an engine is found, it
 * keeps an engine guess from the filename helper instead. The static ReadManifest opens the
 * archive separately, finds the manifest entry and hands its bytes to a binary manifest decoder.
 */
using System.Collections.Generic;
using System.IO;

using Java.Util.Zip;

using SystemInformation.Types;
using SystemInformation.Utilities;

namespace SystemInformation.Entities
{
	public class ApkFile
    {
        public List<AppFramework> AppFrameworks { get; } = new List<AppFramework>();
        public AppEngine AppEngine { get; }
        public AppEngine AppEngineGuess { get; }
        public string AppEngineVersion { get; }

        /// <summary>
        /// Nothing here catches errors from opening or reading the archive, so they reach the
        /// caller.
        /// </summary>
        public ApkFile( string filePath )
        {
            using ( var apkFile = new ZipFile( filePath ) )
            {
                var entries = apkFile.Entries();

                while ( entries.HasMoreElements )
                {
                    var file = ( ZipEntry ) entries.NextElement();

                    var framework = AppFrameworkUtilities.GetAppFrameworkByFile( file.Name );
                    // The Contains check keeps AppFrameworks free of duplicates when many entries
                    // point to the same framework.
                    if ( framework != AppFramework.Unknown && !AppFrameworks.Contains( framework ) )
                    {
                        AppFrameworks.Add( framework );
                    }

                    // Once an engine is set this branch is skipped, so the first matching entry
                    // decides the engine and its version. Until then, each later non-Unknown guess
                    // replaces the previous one.
                    if ( AppEngine == AppEngine.Unknown )
                    {
                        AppEngine engine = AppEngineUtilities.GetEngineByFilename( file.Name, out AppEngine? guess );

                        if ( engine != AppEngine.Unknown )
                        {
                            AppEngine = engine;

                            switch ( engine )
                            {
                                case AppEngine.Unity:
                                    // The open archive and the matched entry are passed in, so the
                                    // version is read while the zip is still open. Engines other
                                    // than Unity and Cordova leave AppEngineVersion null.
                                    AppEngineVersion = AppEngineUtilities.GetUnity3dVersion( apkFile, file );
                                    break;

                                case AppEngine.Cordova:
                                    AppEngineVersion = AppEngineUtilities.GetCordovaVersion( apkFile, file );
                                    break;
                            }
                        }
                        else if ( guess != null && guess != AppEngine.Unknown )
                        {
                            AppEngineGuess = ( AppEngine ) guess;
                        }
                    }
                }

                apkFile.Close();
            }
        }

        public static bool ReadManifest( string filePath, out string manifestText )
        {
            manifestText = null;

            using ( var apkFile = new ZipFile( filePath ) )
            {
                var entries = apkFile.Entries();

                while ( entries.HasMoreElements )
                {
                    var file = ( ZipEntry ) entries.NextElement();
                    // The match is exact and case-sensitive, so only an entry named exactly like
                    // this at the archive root counts; the loop stops at the first one.
                    if ( file.Name == "AndroidManifest.xml" )
                    {
                        manifestText = ReadManifest( apkFile, file );
                        break;
                    }
                }

                apkFile.Close();
                // True only when decoding gave non-empty text; a missing entry and a failed decode
                // both give false.
                return !string.IsNullOrEmpty( manifestText );
            }
        }

        /// <summary>
        /// Buffers the whole entry in memory, decodes it, and returns the root element's first
        /// child node as text; any exception while copying or decoding yields null.
        /// </summary>
        private static string ReadManifest( ZipFile zipFile, ZipEntry entry )
        {
            string result = null;

            using ( var stream = zipFile.GetInputStream( entry ) )
            {
                using ( var ms = new MemoryStream() )
                {
                    try
                    {
                        stream.CopyTo( ms );
                        result = new AndroidManifestReader( ms.ToArray() )?.Manifest?.Root?.FirstNode?.ToString();
                    }
                    catch ( System.Exception exc )
                    {
                    }

                    ms.Close();
                    stream.Close();
                }
            }

            return result;
        }
    }
}
