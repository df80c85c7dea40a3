// The Collection scene that the title opens: no script in src drives it, so it holds only the kept objects.
namespace Player.Scenes
{
    public static class Collection
    {
        public static void Build() { Persistent.Ensure(); }
    }
}
