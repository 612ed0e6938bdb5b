// Rules under the field map and the dungeon: the route finder's choice and the dungeon room graph's links.
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class MapRuleTests
{
    static RouteFinder.Node N(string name) => new RouteFinder.Node { name = name };

    [Fact]
    public void RouteFinderTakesTheFewestStepsAndOnlyLinksAsListed()
    {
        // Links run from a node to the ones listed in its connect list's owner: p.connect holds who may step to p.
        var a = N("a"); var b = N("b"); var c = N("c"); var d = N("d"); var e = N("e"); var lone = N("lone");
        void Link(RouteFinder.Node x, RouteFinder.Node y) { x.connect.Add(y); y.connect.Add(x); }
        Link(a, b); Link(b, c); Link(c, e);   // long way a-b-c-e
        Link(a, d); Link(d, e);               // short way a-d-e
        var all = new List<RouteFinder.Node> { a, b, c, d, e, lone };

        Assert.Equal(new[] { "a", "d", "e" }, RouteFinder.FindRoot(all, a, e).Select(n => n.name));
        Assert.Equal(new[] { "e", "d", "a" }, RouteFinder.FindRoot(all, e, a).Select(n => n.name));
        Assert.Null(RouteFinder.FindRoot(all, a, lone));
        Assert.Equal(new[] { "c" }, RouteFinder.FindRoot(all, c, c).Select(n => n.name));

        // A one-way link: x lists y, so only y may step to x.
        var x = N("x"); var y = N("y");
        x.connect.Add(y);
        var pair = new List<RouteFinder.Node> { x, y };
        Assert.Equal(new[] { "y", "x" }, RouteFinder.FindRoot(pair, y, x).Select(n => n.name));
        Assert.Null(RouteFinder.FindRoot(pair, x, y));
    }

    [Fact]
    public void DungeonRoomsAreChainedExitToExit()
    {
        var rooms = Enumerable.Range(0, 4).Select(i => new DungeoonRoomProfile(i, null) { type = DUNGEONROOMTYPE.Gra1, roomSuffix = (char)('a' + i) }).ToArray();
        DungeonRoomAI_WORK.ConnectExits(ref rooms, DUNGEONROOMCONNECTBIAS.NORMAL);

        for (int i = 0; i < rooms.Length; i++)
        {
            var back = rooms[i].exits[0];
            var on = rooms[i].exits[1];
            Assert.Equal(i - 1, back.connectRoomIndex);
            Assert.Equal(i + 1, on.connectRoomIndex);
            // Going on through exit 1 comes out of the next room's exit 0, and back again.
            if (i > 0) Assert.Equal(1, back.connectRoomExitIndex);
            if (i < rooms.Length - 1) Assert.Equal(0, on.connectRoomExitIndex);
        }
        Assert.Equal(-1, rooms[0].exits[0].connectRoomExitIndex);
        Assert.Equal(-1, rooms[rooms.Length - 1].exits[1].connectRoomExitIndex);
        Assert.Equal("Gra1c_exit2", rooms[2].exits[1].nodeExit);
        Assert.Equal("DungeonRoom_Gra1b", rooms[1].filename);
    }
}
