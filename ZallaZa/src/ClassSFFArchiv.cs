/*
 * Pairs an archive's display name with its file name.
 */
namespace ZallaZa
{
    public class ClassSFFArchiv
    {
        public string ArchivName { get; set; }
        public string ArchivFilename { get; set; }
    }
}
