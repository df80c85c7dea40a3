// Stage 1 (the tutorial stage): the tutorial's start button, and the close-ups of the cold-sleep machine, the memory
// junk box (with the memory, hidden until the machine has been seen; a tap takes it) and the memory.
namespace Player.Scenes
{
    public static class Stage01
    {
        public static void Build()
        {
            Stage.Build<GameManager01>(s =>
            {
                s.Manager.Set("tutorial_start", s.UiButton("TutorialStart", "TutorialTap", false)).Set("tutorial_page", s.Tutorial);
                s.Up("Cold_Sleep");
                s.UpObj("MemoryCrap", "MemoryCrap_alfa", false, "getCrapMemory");
                s.Up("Memory_Up");
            });
        }
    }
}
