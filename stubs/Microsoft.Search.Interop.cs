// Stand-in for Microsoft.Search.Interop, the COM interop of Windows Search (Windows Vista or later).
namespace Microsoft.Search.Interop {
	public class CSearchManagerClass {
		public ISearchCatalogManager GetCatalog( string catalog ) {
			return new CSearchCatalogManagerClass { Name = catalog };
		}
	}

	public interface ISearchCatalogManager {
		CSearchCrawlScopeManager GetCrawlScopeManager();
	}

	public class CSearchCatalogManagerClass : ISearchCatalogManager {
		public string Name;

		public CSearchCrawlScopeManager GetCrawlScopeManager() {
			return new CSearchCrawlScopeManager { Catalog = Name };
		}
	}

	public class CSearchCrawlScopeManager {
		public string Catalog;
		private string pending = "";

		/// <summary>
		/// Ignores overrideChildren and followFlags and only queues a printed line, where the real
		/// manager keeps the rule.
		/// </summary>
		public void AddUserScopeRule( string url, int include, int overrideChildren, uint followFlags ) {
			pending += Catalog + ( include != 0 ? " include " : " exclude " ) + url + "\n";
		}

		public void SaveAll() {
			System.Console.Write( pending );
			pending = "";
		}
	}
}
