// The start (the scenes, the clips and typed input come with the issue "The start").
public static class Game
{
    static void Main()
    {
    }
}
