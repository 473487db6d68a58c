/*
 * Declares two enumerations, each beginning with a None member that holds the default value zero.
 */
namespace MovieInfoDownloader
{
    public enum InfoTreeNodeType
    {
        None,
        Element,
        Text,
        Attribute
    }

    public enum InformationSource
    {
        None,
        IMDBInfoProvider,
        File
    }
}
