using System;

namespace B3.CoreKit {
	public enum UrlParseOptions {
		None
	}

	public interface IUrl {
		IUrl ToFolder();
		string ToFileSystemPath();
	}

	public class Url : IUrl {
		private readonly Uri uri;

		public Url( string url, UrlParseOptions options, UriKind uriKind ) {
			uri = new Uri( url, uriKind );
		}

		// One level up, whether or not the url ends in a separator.
		public IUrl ToFolder() {
			return new Url( new Uri( uri, uri.AbsolutePath.EndsWith( "/" ) == true ? ".." : "." ).AbsoluteUri, UrlParseOptions.None, UriKind.Absolute );
		}

		public string ToFileSystemPath() {
			return uri.LocalPath;
		}
	}
}
