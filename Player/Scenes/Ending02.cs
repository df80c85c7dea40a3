// The Ending02 scene (the true end): the same parts as Ending01 (the page art is not rebuilt).
namespace Player.Scenes
{
    public static class Ending02
    {
        public static void Build()
        {
            Ending01.Build();
        }
    }
}
