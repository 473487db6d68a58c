/*
 * Holds one search hit as a fixed value: movie title, thumbnail image URL and movie page URL.
 */
using System;

namespace BradaVik.IMDB {
	public struct IMDBSearchResult {
		private string movieTitle;
		private string thumbImageURL;
		private string imdbURL;
		
		/// <summary>
		/// Each argument is trimmed of surrounding whitespace, so a null argument throws here.
		/// </summary>
		public IMDBSearchResult(string movieTitle, string thumbImageURL, string imdbURL) {
			this.movieTitle = movieTitle.Trim();
			this.thumbImageURL = thumbImageURL.Trim();
			this.imdbURL = imdbURL.Trim();
		}
		
		public string MovieTitle {
			get {
				return movieTitle;
			}
		}
		public string ThumbImageURL {
			get {
				return thumbImageURL;
			}
		}
		public string IMDBURL {
			get {
				return imdbURL;
			}
		}
	}
}
