// Stand-in for the resource host's dungeon room models (Data/Model/DUNGEONROOM/DungeonRoom_<room type><variant a-j>.unity3d):
// no art, each room is the blank nodes DungeonSetup2, DungeonStage and DungeonRoomExit look up by part of their name, in the
// engine stand-in's prefab form (the bundle's main asset). The other DUNGEONROOM files (the chest, slot machine and guide
// marks) are answered by Api.File as blank GameObjects.
using System.Text;
using System.Text.RegularExpressions;

static class DungeonRooms
{
    const string Dir = "Data/Model/DUNGEONROOM/";
    static readonly Regex Room = new(@"^DungeonRoom_([A-Z][a-z]+[0-9])([a-j])\.unity3d$");

    // The room's model or null when the path is no room of the dungeon. DungeonStage turns the model -90° on X and 180° on Y, so
    // a node at (x, y, 0) stands on the floor at world (-x, 0, y). The two exits (<room>_exit1, _exit2) lie 600 apart with a
    // point to come out at (app_offset) inside each; a chest's, a deposit's and a slot machine's place lie off the way between.
    // The floor carries a renderer (TweakStage sets its materials' shaders).
    public static byte[]? File(string path)
    {
        int i = path.IndexOf(Dir);
        var m = i < 0 ? null : Room.Match(path[(i + Dir.Length)..]);
        if (m == null || !m.Success) return null;
        string id = m.Groups[1].Value + m.Groups[2].Value;
        string Node(string part, float x, float y, bool drawn = false) =>
            $"{{\"name\":\"{id}{part}\",\"position\":[{x},{y},0]" + (drawn ? ",\"components\":[{\"type\":\"MeshRenderer\"}]}" : "}");
        string[] nodes = [Node("_Floor", 0, 300, true), Node("_exit1", 0, 0), Node("_app_offset1", 0, 40), Node("_exit2", 0, 600),
            Node("_app_offset2", 0, 560), Node("_item_offset1", -150, 300), Node("_trsr_offset1", 150, 200), Node("_slot_offset1", 150, 450)];
        return Encoding.UTF8.GetBytes($"{{\"name\":\"DungeonRoom_{id}\",\"children\":[{string.Join(",", nodes)}]}}");
    }
}
