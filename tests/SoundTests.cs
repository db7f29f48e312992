using UnityEngine;
using Xunit;

public class SoundTests : Play
{
    [Fact]
    public void StopSoundExitStopsTheSourceWhenThePlayerLeaves()
    {
        var stop = Add<StopSoundExit>();
        stop.source = stop.gameObject.AddComponent<AudioSource>();
        stop.source.clip = Clip();
        stop.source.Play();
        Exit(stop, Obj("other"));
        Assert.True(stop.source.isPlaying);
        Exit(stop, Player());
        Assert.False(stop.source.isPlaying);
    }
}
