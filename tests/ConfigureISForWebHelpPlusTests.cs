/*
 * Runs the program's entry point from a fresh temporary folder and checks its console output and
 * registry writes; the stubbed Indexing Service and Windows Search calls print each action, so the
 * captured text shows restarts and saved scope rules. One test sets the shared static OS flag for
 * the Windows Search path and resets it afterwards.
 */
using System;
using System.IO;
using B3.CoreKit;
using Microsoft.Win32;
using Xunit;

public class ConfigureISForWebHelpPlusTests {
	const string Key = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\ContentIndex\Catalogs\";
	const string ValueName = "D1B5D3F0-C0B3-11CF-9A92-00A0C908DBF1 madcap";

	/// <summary>
	/// Unless catalog is null, writes h.mcwebhelp naming it; the working directory and console are
	/// process-wide, so finally restores both even if the entry point throws.
	/// </summary>
	static string Run( string output, string catalog ) {
		Directory.CreateDirectory( output + "a/b" );
		if( catalog != null ) {
			File.WriteAllText( output + "h.mcwebhelp", "<WebHelp CatalogName=\"" + catalog + "\" />" );
		}
		string cwd = Environment.CurrentDirectory;
		TextWriter stdout = System.Console.Out;
		StringWriter captured = new StringWriter();
		try {
			Environment.CurrentDirectory = output + "a/b";
			System.Console.SetOut( captured );
			typeof( GlobalVariables ).Assembly.EntryPoint.Invoke( null, new object[] { new string[ 0 ] } );
		}
		finally {
			System.Console.SetOut( stdout );
			Environment.CurrentDirectory = cwd;
		}
		return captured.ToString();
	}

	static string NewOutput() {
		// The trailing slash lets callers append "a/b" and file names directly.
		return Path.GetTempPath() + Guid.NewGuid().ToString( "N" ) + "/";
	}

	[Fact]
	public void IndexingServiceSetsNamedCatalogAndRestartsOnlyOnChange() {
		string catalog = Guid.NewGuid().ToString( "N" );
		string output = NewOutput();
		Assert.Equal( "Indexing Service stopped\nIndexing Service started\n", Run( output, catalog ) );
		Assert.Equal( "31,4,1,1", Registry.GetValue( Key + catalog + @"\Properties", ValueName + "searchable", null ) );
		Assert.Equal( "31,4,1,1", Registry.GetValue( Key + catalog + @"\Properties", ValueName + "concept", null ) );
		Assert.Equal( "", Run( output, catalog ) );
	}

	[Fact]
	public void IndexingServiceFallsBackToWeb() {
		// A missing key is tolerated; deleting first means the assertion proves this run wrote it.
		Registry.LocalMachine.DeleteSubKeyTree( @"SYSTEM\CurrentControlSet\Control\ContentIndex\Catalogs\Web", false );
		Run( NewOutput(), "" );
		Assert.Equal( "31,4,1,1", Registry.GetValue( Key + @"Web\Properties", ValueName + "concept", null ) );
	}

	[Fact]
	public void WindowsSearchAddsOutputFolderToSystemIndex() {
		string output = NewOutput();
		GlobalVariables.IsWindowsVistaOrUp = true;
		try {
			Assert.Equal( "SystemIndex include " + output + "\n", Run( output, null ) );
		}
		finally {
			GlobalVariables.IsWindowsVistaOrUp = false;
		}
	}
}
