/*
 * An empty class with only a parameterless constructor and no state.
 */
namespace LegacySystem.IO
{
    public class File
    {
        public File() { }
    }
}
