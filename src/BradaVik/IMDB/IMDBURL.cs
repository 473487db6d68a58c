using System;
using System.Text;

namespace BradaVik.IMDB {
	public struct IMDBURL {
		private string protocol;
		private string domain;
		private string path;
		private string query;
		private string fragment;
		private bool valid;
		private bool relative;
		
		public IMDBURL(string url) {
			char[] testChars = {':', '/', '?', '#'};
			url = url.Trim();
			int hashIndex = -1, pathIndex = -1;
			protocol = domain = path = query = fragment = "";
			valid = true;
			relative = false;
			if(valid) {
				hashIndex = url.IndexOf('#');
				if(hashIndex >= 0) {
					// A fragment may hold no ':', '/', '?' or '#' after its leading '#', so
					// "/title#a/b" is rejected.
					valid = url.IndexOfAny(testChars, hashIndex+1) == -1;
				}
			}
			if(valid && hashIndex >= 0) {
				fragment = url.Substring(hashIndex).Trim();
				url = url.Substring(0, hashIndex).Trim();
			}
			if(valid) {
				// The same index variable is reused for the '?' position, and the query keeps its
				// leading '?'.
				hashIndex = url.IndexOf('?');
				if(hashIndex >= 0) {
					valid = url.IndexOfAny(testChars, hashIndex+1) == -1;
				}
			}
			if(valid && hashIndex >= 0) {
				query = url.Substring(hashIndex).Trim();
				url = url.Substring(0, hashIndex).Trim();
			}
			if(valid) {
				pathIndex = 4;
				hashIndex = url.IndexOf(":///");
				if(hashIndex == -1) {
					pathIndex = 3;
					hashIndex = url.IndexOf("://");
				}
				if(hashIndex >= 0) {
					valid = url.IndexOfAny(testChars, 0, hashIndex) == -1;
				}
			}
			if(valid && hashIndex >= 0) {
				protocol = url.Substring(0, hashIndex+pathIndex).Trim();
				url = url.Substring(hashIndex+pathIndex).Trim();
			}
			if(valid) {
				hashIndex = url.IndexOf('/');
				if(hashIndex >= 0) {
					valid = url.IndexOfAny(testChars, 0, hashIndex) == -1;
				} else if(protocol.Length > 0) {
					hashIndex = url.Length;
				}
			}
			if(valid && hashIndex >= 1) {
				domain = url.Substring(0, hashIndex);
				// A first segment other than an imdb.com host is not taken as a domain. Without a
				// protocol, "title/tt1" stays a relative path, and with a protocol it is rejected
				// below.
				if(String.Compare(domain, "www.imdb.com", true) == 0 || String.Compare(domain, "imdb.com", true) == 0) {
					domain = "www.imdb.com";
					url = url.Substring(hashIndex).Trim();
				} else {
					domain = "";
				}
			}
			if(valid) {
				char[] chars = {':', '?', '#'};
				// The remaining path may not contain ':', '?', '#' or "//".
				valid = url.IndexOfAny(chars) == -1;
				if(valid)
					valid = url.IndexOf("//") == -1;
			}
			if(valid) {
				path = url;
			}
			if(valid) {
				if(protocol.Length > 0 && domain.Length == 0)
					valid = false;
			}
			if(valid) {
				if(protocol.Length == 0 && domain.Length == 0) {
					relative = true;
				}
				if((!relative) && (protocol.Length == 0))
					protocol = "http://";
				if((!relative) && (path.Length == 0))
					path = "/";
			} else {
				fragment = query = path = domain = protocol = "";
			}
		}
		public string Protocol { get { return protocol; } }
		public string Domain { get { return domain; } }
		public string Path { get { return path; } }
		public string Query { get { return query; } }
		public string Fragment { get { return fragment; } }
		public bool IsRelative { get { return relative; } }
		public bool IsValid { get { return valid; } }
		public string ToURL(bool withQuery, bool withFragment) {
			// An invalid URL yields "". The query and fragment keep their '?' and '#', so plain
			// concatenation rebuilds them.
			StringBuilder url = new StringBuilder("");
			if(valid) {
				url.Append(protocol);
				url.Append(domain);
				url.Append(path);
				if(withQuery)
					url.Append(query);
				if(withFragment)
					url.Append(fragment);
			}
			return url.ToString();
		}
	}
}
