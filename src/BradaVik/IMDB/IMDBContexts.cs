namespace BradaVik.IMDB {
	/// <summary>
	/// TokenIMDBSearch is a public structure containing information of an IMDB search
	/// context.
	/// </summary>
	public struct TokenIMDBSearch {
		/// <summary>
		/// Fields are set only by the constructor and the properties have no setters, so a token's
		/// contents stay fixed once it is built.
		/// </summary>
		private CallbackIMDBSearchComplete completeCallback;
		private string searchQuery;
		
		/// <summary>
		/// Arguments are stored as given with no null check. A default-constructed token has a null
		/// callback and a null query.
		/// </summary>
		public TokenIMDBSearch(CallbackIMDBSearchComplete completeCallback, string searchQuery) {
			this.completeCallback = completeCallback;
			this.searchQuery = searchQuery;
		}
		
		public CallbackIMDBSearchComplete CompleteCallback {
			get {
				return completeCallback;
			}
		}
		public string SearchQuery {
			get {
				return searchQuery;
			}
		}
	}
	/// <summary>
	/// TokenGetIMDBImage is a public structure containing information of an IMDB image
	/// download context.
	/// </summary>
	public struct TokenGetIMDBImage {
		private CallbackGetIMDBImageComplete completeCallback;
		private string imageDownloadURL;
		private string imageDownloadPath;
		
		/// <summary>
		/// The URL and the path are stored as given and are not validated or trimmed here, unlike
		/// IMDBSearchResult.
		/// </summary>
		public TokenGetIMDBImage(CallbackGetIMDBImageComplete completeCallback, string imageDownloadURL, string imageDownloadPath) {
			this.completeCallback = completeCallback;
			this.imageDownloadURL = imageDownloadURL;
			this.imageDownloadPath = imageDownloadPath;
		}
		
		public CallbackGetIMDBImageComplete CompleteCallback {
			get {
				return completeCallback;
			}
		}
		public string ImageDownloadURL {
			get {
				return imageDownloadURL;
			}
		}
		public string ImageDownloadPath {
			get {
				return imageDownloadPath;
			}
		}
	}
	/// <summary>
	/// TokenGetIMDBInfo is a public structure containing information of an IMDB movie
	/// info retrieval context.
	/// </summary>
	public struct TokenGetIMDBInfo {
		private CallbackGetIMDBInfoComplete completeCallback;
		private string movieURL;

		public TokenGetIMDBInfo(CallbackGetIMDBInfoComplete completeCallback, string movieURL) {
			this.completeCallback = completeCallback;
			this.movieURL = movieURL;
		}
		
		public CallbackGetIMDBInfoComplete CompleteCallback {
			get {
				return completeCallback;
			}
		}
		public string MovieURL {
			get {
				return movieURL;
			}
		}
	}
}
