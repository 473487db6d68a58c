/*
 * A test fixture that runs a Python script serving IMDB-like pages from the stubs/imdb directory
 * on a free loopback port, and hands out IMDBInfoProvider instances that reach it through a custom
 * proxy. The constructor picks the port, launches the script and waits for its first output line,
 * so the server is listening before any test uses it; Dispose ends the process and waits for it.
 * Static helpers load expected data from titles.xml and turn XML nodes into text that ignores
 * attribute order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using BradaVik.IMDB;

namespace MovieInfoDownloader.Tests
{
    // Starts the IMDB stand-in (stubs/imdb/imdb_stand_in.py) on a free port for the tests, and stops it.
    public sealed class IMDBStandIn : IDisposable
    {
        /// <summary>
        /// Resolved once, when the type is first used. The tests must run somewhere below a
        /// directory that contains stubs/imdb.
        /// </summary>
        public static readonly string StubsDirectory = FindStubsDirectory();

        private Process process;
        public int Port { get; private set; }

        public IMDBStandIn()
        {
            // Binding to port 0 makes the operating system assign a free port. The port is
            // recorded and then released, so the script can bind to it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            process = Process.Start(new ProcessStartInfo("python3", "imdb_stand_in.py " + Port)
            {
                WorkingDirectory = StubsDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // This read blocks until the script prints its ready line, so no test connects before
            // the server listens.
            process.StandardOutput.ReadLine(); // "IMDB stand-in listening on ..."
            // Standard error is read asynchronously and discarded, so output the script writes
            // there cannot fill the pipe and stall it.
            process.ErrorDataReceived += delegate { };
            process.BeginErrorReadLine();
        }

        public IMDBInfoProvider CreateProvider()
        {
            return new IMDBInfoProvider(IMDBDownloaderProxy.Custom, "127.0.0.1", Port);
        }

        public static XmlElement TitleData(string id)
        {
            XmlDocument data = new XmlDocument();
            data.Load(Path.Combine(StubsDirectory, "titles.xml"));
            // The XPath selects the Media element whose ID child equals id, and yields null when
            // there is none. The file is reloaded on every call, so each returned element belongs
            // to its own new document.
            return (XmlElement)data.SelectSingleNode("/Titles/Media[ID='" + id + "']");
        }

        // A node as text: its name, its attributes sorted, its text and its children, so that attribute order does not count.
        public static string Canonical(XmlNode node)
        {
            // Example: <A b="2" a="1"><C/></A> gives "A[a=1,b=2](C[]();)". Text nodes are passed
            // through App.FullTrim, and child nodes other than elements and text, such as
            // comments, are skipped. A null node throws, which fails a comparison when the
            // retrieved document lacks a category.
            if (node.NodeType == XmlNodeType.Text)
            {
                return App.FullTrim(node.Value);
            }
            System.Collections.Generic.List<string> attributes = new System.Collections.Generic.List<string>();
            foreach (XmlAttribute attribute in node.Attributes)
            {
                attributes.Add(attribute.Name + "=" + attribute.Value);
            }
            attributes.Sort(StringComparer.Ordinal);
            string text = node.Name + "[" + string.Join(",", attributes) + "](";
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element || child.NodeType == XmlNodeType.Text)
                {
                    text += Canonical(child) + ";";
                }
            }
            return text + ")";
        }

        public void Dispose()
        {
            // Kill is only attempted while the process is still running; WaitForExit then makes
            // sure it has ended before its handle is released.
            if (!process.HasExited)
            {
                process.Kill();
            }
            process.WaitForExit();
            process.Dispose();
        }

        private static string FindStubsDirectory()
        {
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary's directory. TrimEnd is needed because BaseDirectory
            // ends with a separator: "/repo/bin/Debug/" becomes "/repo/bin/Debug", whose parent is
            // "/repo/bin". Without the trim, GetDirectoryName would return the same directory and
            // the loop would never advance.
            while (!Directory.Exists(Path.Combine(directory, "stubs", "imdb")))
            {
                directory = Path.GetDirectoryName(directory.TrimEnd(Path.DirectorySeparatorChar));
            }
            return Path.Combine(directory, "stubs", "imdb");
        }
    }
}
