/*
 * Adds a folder to the desktop search index so its pages can be searched. On Windows Vista or
 * later, it adds a crawl rule to the Windows Search system index. On older systems, it writes two
 * property entries under an Indexing Service catalog's registry key. The catalog name comes from
 * the first .mcwebhelp file two levels above the working directory, and defaults to "Web".
 */
using System;
using System.IO;
using B3.CoreKit;

using CIODMLib;
using System.Xml;
using Microsoft.Win32;

using Microsoft.Search.Interop;

namespace Console.ConfigureISForWebHelpPlus {
	class ConfigureISForWebHelpPlus {

		static void Main( string[] args ) {
			if( GlobalVariables.IsWindowsVistaOrUp == true ) {
				// The folder is derived from the working directory by calling ToFolder twice, so
				// the result depends on where the program is started.
				ConfigureWindowsSearch( new Url( Environment.CurrentDirectory, UrlParseOptions.None, UriKind.RelativeOrAbsolute ).ToFolder().ToFolder() );
			}
			else {
				ConfigureIndexingService();
			}
		}

		private static void ConfigureIndexingService() {
			// Set only when an entry is written, so a catalog that is already configured skips the
			// restart.
			bool restart = false;
			string catalogName = GetCatalogName();

			string regKey = string.Format( @"{0}\SYSTEM\CurrentControlSet\Control\ContentIndex\Catalogs\{1}\Properties", 
				Registry.LocalMachine.ToString(), catalogName );

			string valueName;

			valueName = "D1B5D3F0-C0B3-11CF-9A92-00A0C908DBF1 madcapsearchable";

			// A missing value reads as null, which never equals the expected string, so it gets
			// written too.
			if( (string) Registry.GetValue( regKey, valueName, null ) != "31,4,1,1" ) {
				restart = true; 
				Registry.SetValue( regKey, valueName, "31,4,1,1", RegistryValueKind.String );
			}

			valueName = "D1B5D3F0-C0B3-11CF-9A92-00A0C908DBF1 madcapconcept";

			if( (string) Registry.GetValue( regKey, valueName, null ) != "31,4,1,1" ) {
				restart = true; 
				Registry.SetValue( regKey, valueName, "31,4,1,1", RegistryValueKind.String );
			}

			if( restart == true ) {
				AdminIndexServerClass admin = new AdminIndexServerClass();

				admin.Stop();
				admin.Start();
			}
		}

		private static void ConfigureWindowsSearch( IUrl outputFolder ) {
			CSearchManagerClass manager = new CSearchManagerClass();
			ISearchCatalogManager catalogManager = manager.GetCatalog( "SystemIndex" );

			CSearchCrawlScopeManager crawlScopeManager = catalogManager.GetCrawlScopeManager();

			// The argument 1 makes this an inclusion rule, and it is only kept once SaveAll
			// commits it.
			crawlScopeManager.AddUserScopeRule( outputFolder.ToFileSystemPath(), 1, 0, 0 );

			crawlScopeManager.SaveAll();
		}

		private static string GetCatalogName() {
			string catalogName = "Web";
			DirectoryInfo dir = new DirectoryInfo( "../.." );
			FileInfo[] info = dir.GetFiles( "*.mcwebhelp" , SearchOption.TopDirectoryOnly );

			// If several files match, only the first one returned is read, and an empty or missing
			// CatalogName keeps "Web".
			if( info.Length > 0 ) {
				XmlDocument doc = new XmlDocument();
				doc.Load( info[ 0 ].FullName );

				string docCatalogName = doc.DocumentElement.GetAttribute( "CatalogName" );
				if( string.IsNullOrEmpty( docCatalogName ) == false ) {
					catalogName = docCatalogName;
				}
			}

			return catalogName;
		}
	}
}
