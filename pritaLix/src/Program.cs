/// <summary>
/// Entry point: creates the game, runs its loop, and disposes it on exit.
/// </summary>
public static class Program
{
    static void Main()
    {
        using (var game = new pritaLix.pritaLix())
            game.Run();
    }
}
