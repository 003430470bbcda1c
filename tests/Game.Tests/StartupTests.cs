/*
 * Checks that Player.Load alone, with no scene built, creates CheckForUpdate and CrossPromotion
 * objects and makes the created CrossPromotion the static instance.
 */
using UnityEngine;
using Xunit;

public class StartupTests : Scene
{
    [Fact]
    public void PlayerLoadRunsAutoRunScript()
    {
        Player.Load();

        Assert.NotNull(GameObject.Find("CheckForUpdate").GetComponent<CheckForUpdate>());
        Assert.NotNull(GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>());
        Assert.Same(GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>(), CrossPromotion.instance);
    }
}
