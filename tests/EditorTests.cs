/*
 * Drives the level editor through typed lines and checks the tiles it builds under the Area
 * object. Each test picks a tile kind with changeTile, then places or removes tiles with click and
 * rightclick at grid cells. AreaTiles reads a root's child names in order, so tests can compare
 * placement order, take the last placed tile and look up pairs by name. The later tests cover
 * saving and loading level files and switching between editing and test play.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The level editor: the example's creator scene, driven by typed lines.
public class EditorTests : SceneTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test begins from a freshly started
    /// creator scene.
    /// </summary>
    public EditorTests() { Start("creator"); }

    static string[] AreaTiles(string area)
    {
        // Names come back in the root's child order, which the tests compare against placement
        // order.
        return Find(area).transform.Cast<Transform>().Select(t => t.name).ToArray();
    }

    [Fact]
    public void LeftClickPlacesTheChosenTileInFrontOfTheCell()
    {
        // Tile 0 yields Ground(Clone), which keeps the cell's x and y at z 0.
        Type("LevelCreator changeTile 0", "click 5 5");

        GameObject tile = Find("Ground(Clone)");
        Near(new Vector3(5, 5, 0), tile.transform.position);
        Assert.Equal("Area", tile.transform.parent.name);
    }

    [Fact]
    public void AHeldCellTakesNoOtherTileButTile2GoesInFrontOfAnyTileButFakeGround()
    {
        // Tile 1 at (5, 5) is refused because ground holds that cell. Tile 5 adds the FakeGround
        // at (7, 7). Tile 2 is accepted on the ground but refused on the FakeGround, which leaves
        // three tiles.
        Type("LevelCreator changeTile 0", "click 5 5", "LevelCreator changeTile 1", "click 5 5",
             "LevelCreator changeTile 5", "click 7 7", "LevelCreator changeTile 2", "click 5 5", "click 7 7");

        Assert.Equal(new[] { "Ground(Clone)", "FakeGround(Clone)", "SpawnPoint(Clone)" }, AreaTiles("Area"));
        // The spawn point sits at z -1, in front of the ground at z 0.
        Near(new Vector3(5, 5, -1), Find("SpawnPoint(Clone)").transform.position);
    }

    // Each row: a ground tile beside the cell (or none), the tile placed at (5, 5), its turn and its place.
    [Theory]
    [InlineData(0, 1, 3, 0, 0, 180, 5, 5.5, 0)]     // a spike under a ground tile hangs upside down
    [InlineData(-1, 0, 4, 0, 0, 90, 5.5, 5, 0)]     // a spike beside a wall on its left
    [InlineData(9, 9, 3, 0, 0, 0, 5, 4.5, 0)]       // a spike alone stands on the floor
    [InlineData(-1, 0, 6, 0, 0, -90, 5.25, 5, 0)]   // a door with a wall on its left turns -90 degrees
    [InlineData(1, 0, 6, 0, 0, 90, 4.75, 5, 0)]
    [InlineData(0, 1, 6, 0, 0, 180, 5, 4.75, 0)]
    [InlineData(9, 9, 6, 0, 0, 0, 5, 5.25, 0)]
    [InlineData(0, -1, 11, -90, 0, 0, 5, 5, 0.5)]   // killer plants turn towards their ground
    [InlineData(0, 1, 12, 90, 0, 0, 5, 5, -0.5)]
    [InlineData(-1, 0, 12, 180, 0, 0, 5, 5.5, 0)]
    [InlineData(-1, 0, 11, 0, 0, 0, 5, 4.5, 0)]
    public void SpikesDoorsAndPlantsTurnAndShiftByTheirNeighbours(int dx, int dy, int tile, float rx, float ry, float rz, float x, float y, float z)
    {
        // Row (0, 1, 3): ground goes to (5, 6), and the spike at (5, 5) turns 180 degrees about z
        // and moves up to (5, 5.5). Offset (9, 9) puts the ground far away at (14, 14).
        Type("LevelCreator changeTile 0", "click " + (5 + dx) + " " + (5 + dy), "LevelCreator changeTile " + tile, "click 5 5");

        // The placed tile is Area's last child because the ground was added before it.
        Transform placed = Find(AreaTiles("Area").Last()).transform;
        SameTurn(Quaternion.Euler(rx, ry, rz), placed.rotation);
        Near(new Vector3(x, y, z), placed.position);
    }

    [Fact]
    public void TwoTeleportersOrButtonsPlacedInARowArePaired()
    {
        Type("LevelCreator changeTile 9", "click 5 5", "click 7 5", "LevelCreator changeTile 19", "click 5 7", "click 7 7");

        string[] tiles = AreaTiles("Area");
        // Substring(8) drops the eight letters of Teleport, so the partner is named Teleport2 with
        // the same 32 hex digits.
        Assert.Matches("^Teleport[0-9A-F]{32}$", tiles[0]);
        Assert.Equal("Teleport2" + tiles[0].Substring(8), tiles[1]);
        Assert.Equal(tiles[1], Get<OVTeleporter>(tiles[0]).referenceTeleporterName);
        Assert.Equal(tiles[0], Get<OVTeleporter>(tiles[1]).referenceTeleporterName);
        OVActivatorButton activator = Get<OVActivatorButton>(tiles[2]), receiver = Get<OVActivatorButton>(tiles[3]);
        Assert.StartsWith("ButtonActivator", tiles[2]);
        Assert.StartsWith("ButtonReceiver", tiles[3]);
        // Each button holds the other's name together with its own type.
        Assert.Equal((OVActivatorButton.ActivatorButtonType.Activator, tiles[3]), (activator.activatorButtonType, activator.referenceName));
        Assert.Equal((OVActivatorButton.ActivatorButtonType.Receiver, tiles[2]), (receiver.activatorButtonType, receiver.referenceName));
    }

    [Fact]
    public void ChangingTheTileBeforeThePairIsCompleteRemovesTheUnpairedOne()
    {
        // Switching tiles leaves one teleporter and then one button unpaired, and both are
        // removed, so only the ground at (9, 9) remains.
        Type("LevelCreator changeTile 9", "click 5 5", "LevelCreator changeTile 19", "click 7 7", "LevelCreator changeTile 0", "click 9 9");

        Assert.Equal(new[] { "Ground(Clone)" }, AreaTiles("Area"));
    }

    [Fact]
    public void RightClickRemovesATileWithItsPartnerButNeverABackgroundCell()
    {
        Type("LevelCreator changeTile 0", "click 3 3", "LevelCreator changeTile 9", "click 5 5", "click 7 5",
             "rightclick 5 5", "rightclick 3 3", "rightclick 9 9");

        Assert.Empty(AreaTiles("Area"));
        // Right clicks take a teleporter with its partner and take the ground, but all 400 Grid
        // children stay, even after the click on the empty cell (9, 9).
        Assert.Equal(400, Find("Grid").transform.Cast<Transform>().Count());
    }

    [Fact]
    public void ASavedLevelLoadsBackWithItsIdsPosesAndPairs()
    {
        Type("LevelCreator changeTile 0", "click 5 6", "LevelCreator changeTile 3", "click 5 5",
             "LevelCreator changeTile 9", "click 3 3", "click 4 3", "LevelCreator changeTile 19", "click 3 8", "click 4 8",
             "LevelCreator saveLevel MyLevel");
        // Placement order makes saved[2] and saved[3] the teleporters and saved[4] and saved[5]
        // the activator and receiver.
        string[] saved = AreaTiles("Area");
        Assert.True(File.Exists(Path.Combine(dataPath, "StreamingAssets", "MyLevel")));

        // Saving a loaded level and loading that copy checks that a save made from loaded tiles
        // keeps everything.
        Type("LevelCreator loadLevel MyLevel", "LevelCreator saveLevel Again", "LevelCreator loadLevel Again");

        Assert.Null(Find("Area"));
        // Loaded tiles sit under TestLevel, and the comparison ignores whether a name carries
        // (Clone).
        Assert.Equal(saved.Select(n => n.Replace("(Clone)", "")), AreaTiles("TestLevel").Select(n => n.Replace("(Clone)", "")));
        SameTurn(Quaternion.Euler(0, 0, 180), Find("Spikes(Clone)").transform.rotation);
        Near(new Vector3(5, 5.5f, 0), Find("Spikes(Clone)").transform.position);
        Assert.Equal(saved[3], Get<OVTeleporter>(saved[2]).referenceTeleporterName);
        Assert.Equal(saved[5], Get<OVActivatorButton>(saved[4]).referenceName);
        Assert.Equal(OVActivatorButton.ActivatorButtonType.Receiver, Get<OVActivatorButton>(saved[5]).activatorButtonType);
    }

    [Fact]
    public void TestLevelPlaysTheLevelFromItsSpawnPointAndAgainReturnsToEditing()
    {
        // This builds grounds at (5, 5) and (8, 5), the spawn point on the first, and a
        // SpecialItem from tile 7 at (8, 6).
        Type("LevelCreator changeTile 0", "click 5 5", "click 8 5", "LevelCreator changeTile 2", "click 5 5",
             "LevelCreator changeTile 7", "click 8 6", "LevelCreator testLevel");

        Assert.True(File.Exists(Path.Combine(dataPath, "StreamingAssets", "TestLevel")));
        GameObject player = Find("Player");
        Near(new Vector3(5, 5, -1), player.transform.position);
        GameObject spawn = Find("SpawnPoint(Clone)"), item = Find("SpecialItem(Clone)");
        // While playing, the spawn point is hidden and has no collision, and the item is invisible
        // but still a trigger.
        Assert.False(spawn.GetComponent<MeshRenderer>().enabled || spawn.GetComponent<Collider>().enabled || spawn.GetComponent<SkinnedMeshRenderer>().enabled);
        Assert.False(item.GetComponent<MeshRenderer>().enabled);
        Assert.True(item.GetComponent<Collider>().isTrigger);
        Type("LevelCreator changeTile 0", "click 3 3");
        // A click during play does not edit, so there are still two grounds.
        Assert.Equal(2, Find("Area").transform.Cast<Transform>().Count(t => t.name == "Ground(Clone)"));

        // The second testLevel returns to editing, so this click adds a third ground, now under
        // TestLevel.
        Type("LevelCreator testLevel", "click 3 3");

        Assert.Null(Find("Player"));
        Assert.True(Get<MeshRenderer>("SpawnPoint(Clone)").enabled);
        Assert.Equal(3, Find("TestLevel").transform.Cast<Transform>().Count(t => t.name == "Ground(Clone)"));

        Type("LevelCreator reloadLevel");

        Near(new Vector3(5, 5, -1), Find("Player").transform.position);
        // reloadLevel plays the saved file again, which has two grounds because the third was
        // added after saving.
        Assert.Equal(2, Find("TestLevel").transform.Cast<Transform>().Count(t => t.name == "Ground(Clone)"));
    }
}
