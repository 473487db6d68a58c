/*
 * Two value types: one holds the tallies from checking an info XML document, the other is a
 * read-only tag for a tree node that records its type, name, value and index path to its XML
 * element.
 */
using System;
using System.Windows.Forms;

namespace MovieInfoDownloader
{
    public struct CheckInfoXMLDetail
    {
        public bool IsRootNodeValid { get; set; }
        public int CountOfValidNodes { get; set; }
        public int CountOfInvalidNodes { get; set; }
        public int CountOfDuplicateValidNodes { get; set; }
    }

    public struct InfoTreeNodeTag
    {
        // fields
        private InfoTreeNodeType nodeType;
        private string name;
        private string value;
        private int[] indexPathOfXML;

        // constructor
        public InfoTreeNodeTag(InfoTreeNodeType nodeType, string name,
                        string value, int[] indexPathOfXML)
        {
            this.nodeType = nodeType;
            this.name = name;
            this.value = value;
            // Copies the path so later edits to the caller's array don't reach the tag; a null
            // path throws here.
            this.indexPathOfXML = new int[indexPathOfXML.Length];
            Array.Copy(indexPathOfXML, this.indexPathOfXML, indexPathOfXML.Length);
        }

        // properties
        public InfoTreeNodeType NodeType { get { return nodeType; } }
        public string Name { get { return name; } }
        public string Value { get { return value; } }
        /// <summary>
        /// Returns the stored array itself, so callers can still change its elements.
        /// </summary>
        public int[] IndexPathOfXML { get { return indexPathOfXML; } }
    }
}
