using UnityEngine;
using Xunit;

/// <summary>
/// Plays the example's scene through the stand-in's frame loop, with frames of 0.1 s and no real
/// waiting.
/// </summary>
public class GameTests
{
    private readonly TheGame game = Program.Load();

    public GameTests()
    {
        Engine.Frame(0.1f);
    }

    private Stats stats => game.gameObject.GetComponent<Stats>();

    private string screen => Program.Screen(game);

    private void Press(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame(0.1f);
    }

    private void Wait(float seconds)
    {
        // The loop runs while time is at most seconds, so Wait(1) runs about 10 or 11 frames;
        // float rounding of the 0.1 steps decides which.
        for (float time = 0; time <= seconds; time += 0.1f)
        {
            Engine.Frame(0.1f);
        }
    }

    private void Play()
    {
        Program.Click(game);
        Engine.Frame(0.1f);
    }

    [Fact]
    public void PlayButtonStartsTheGameOnce()
    {
        string start = game.getState.GetStateStory() + "\n";
        Assert.Equal(start, screen);
        Press(KeyCode.Alpha1);
        Assert.Equal(start, screen);
        Play();
        Assert.Equal(game.getState.GetStateStory() + "\n[0] | Soldier: 0", screen);
        // A second Play does nothing, since Click first checks that the button's object is still
        // in Engine.objects; so the state stays at step 0.
        Play();
        Assert.Equal("0", game.getState.name);
    }

    [Fact]
    public void KeysMoveAndSoldiersAreAdded()
    {
        Play();
        Press(KeyCode.Alpha1);
        string story = game.getState.GetStateStory();
        Assert.Equal("1.1", game.getState.name);
        Assert.Equal(story + "\n[0] | 4 asker eklendi.", screen);
        Press(KeyCode.Alpha1);
        Wait(1);
        Assert.Equal(story + "\n[1.1] | Soldier: 4", screen);
        Assert.Equal(4, stats.getsoldierCount);
    }

    [Fact]
    public void SoldiersLostThenBattleWonThenQuit()
    {
        Play();
        Press(KeyCode.Alpha3);
        Press(KeyCode.Alpha2);
        Assert.EndsWith(" | 2 askerin öldü.", screen);
        Wait(1);
        Assert.EndsWith(" | Ama şanslısın ki 2 askerin sağ kalmayı başardı.", screen);
        Wait(1);
        Assert.EndsWith(" | Soldier: 2", screen);
        Press(KeyCode.Alpha2);
        Wait(1);
        Press(KeyCode.Alpha1);
        Wait(1);
        Press(KeyCode.Alpha1);
        Assert.EndsWith(" | 25 düşmanla karşılaştın", screen);
        // The loop is capped at 2000 frames (200 s of game time) while the enemy text is shown, so
        // a battle that never ends fails the assertions below instead of hanging.
        for (int frame = 0; frame < 2000 && stats.enemyText.enabled; frame++)
        {
            Engine.Frame(0.1f);
        }
        Assert.Equal("Enemy: 0", stats.enemyText.text);
        Assert.EndsWith("] | Soldier: " + stats.getsoldierCount, screen);
        Press(KeyCode.Alpha1);
        Assert.Equal("23", game.getState.name);
        Assert.StartsWith(game.getState.GetStateStory() + "\n", screen);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BattleWithNoSoldiersIsLostAndQuits()
    {
        Play();
        Press(KeyCode.Alpha3);
        Press(KeyCode.Alpha1);
        Assert.EndsWith(" | 4 düşmanla karşılaştın", screen);
        Wait(3);
        Assert.StartsWith("BÜTÜN ASKERLERİN ÖLDÜ\n", screen);
        Assert.Equal(40, game.getText.fontSize);
        Assert.True(Engine.quit);
    }
}
