// Stand-in for the library's hidden string table. The library's own texts (messages, file tags,
// format strings, the licence digest, runtime-bound member names) are kept encoded behind numeric
// ids, and that table is not part of the sources. Nothing here decodes them: each id yields a
// marker that names the id only, so printed texts show as markers, Save and Load still pair up
// on the same markers, no token's digest can equal the licence marker, and the member names
// bound at run time resolve to nothing.
internal static class ResourceStrings
{
    public static string GetString(int id)
    {
        return "<" + id + ">";
    }
}
