// Stand-in for CIODMLib, the Indexing Service's admin COM library, which only Windows before Vista has.
namespace CIODMLib {
	public class AdminIndexServerClass {
		public void Stop() {
			System.Console.WriteLine( "Indexing Service stopped" );
		}

		public void Start() {
			System.Console.WriteLine( "Indexing Service started" );
		}
	}
}
