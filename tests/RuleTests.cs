/*
 * Checks ObjectPool and AudioManager directly in scene 1: how the arrow pool hands out, takes back
 * and adds objects, and that an unknown sound name changes nothing.
 */
using System.Linq;
using Xunit;

// The rules that the game rests on, where no test in GameTests reaches them.
public class RuleTests : Play
{
    [Fact]
    public void ThePoolTakesFromItsEndMakesANewObjectWhenEmptyAndTakesEachBackOnce()
    {
        Load(1);
        var pool = ObjectPool.instance;
        var arrows = pool.GetPoolByType(ObjType.Arrow).pool;
        var last = arrows[^1];
        // GetPoolObj hands out the last entry of the list.
        Assert.Same(last, pool.GetPoolObj(ObjType.Arrow));
        pool.CoolObj(last, ObjType.Arrow);
        pool.CoolObj(last, ObjType.Arrow);
        Assert.Equal(10, arrows.Count);
        // Returning the same arrow twice puts it back only once, restoring ten.
        Assert.Single(arrows, a => a == last);
        var taken = Enumerable.Range(0, 10).Select(_ => pool.GetPoolObj(ObjType.Arrow)).ToList();
        var made = pool.GetPoolObj(ObjType.Arrow);
        Assert.NotNull(made);
        // Ten draws empty the pool; the eleventh gives a new arrow not among them.
        Assert.DoesNotContain(made, taken);
    }

    [Fact]
    public void ASoundNameThatIsNotThereIsNotPlayed()
    {
        Load(1);
        var audio = AudioManager.instance;
        audio.PlaySFXMusic("Missing");
        audio.PlayMusic("Missing");
        Assert.Empty(audio.sfxSource.played);
        // An unknown name neither adds an sfx play nor replaces the BackGround music clip.
        Assert.Equal("BackGround", audio.musicSource.clip.name);
    }
}
