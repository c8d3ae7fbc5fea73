/*
 * Runs map and door-position data access through the plugin application. A map is added, found by
 * name, read back through GetList and DataConvert, changed and reread by id. A door position is
 * then placed on that map by its id, and deleting by map id is checked through Exists.
 */
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.Access
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, not in parallel.
    /// </summary>
    [Collection("Start")]
    public class MapTests
    {
        [Fact]
        public void MapsAndDoorPositions()
        {
            PluginApplication app = AccessStart.Start();
            IAccMap maps = app.Get<IAccMap>();
            Assert.Equal(1, maps.Add(new AccMap { map_name = "Floor 1", map_path = "maps/f1.png", width = 800, height = 600 }));
            Assert.True(maps.Exists("Floor 1"));
            // The new map's id is only known from the row found by name; the door position below
            // is keyed by it.
            AccMap map = maps.DataConvert(maps.GetList("map_name='Floor 1'").Tables[0].Rows[0]);
            map.height = 700;
            Assert.True(maps.Update(map));
            Assert.Equal(700, maps.GetModel(map.id).height);

            IAccMapdoorpos positions = app.Get<IAccMapdoorpos>();
            Assert.Equal(1, positions.Add(new AccMapdoorpos { map_id = map.id, map_door_id = 3, width = 20, left = 15, top = 40 }));
            AccMapdoorpos pos = positions.DataConvert(positions.GetList("map_id=" + map.id).Tables[0].Rows[0]);
            // Both coordinates are compared in one array, so swapped left and top values fail the
            // check.
            Assert.Equal(new[] { 15, 40 }, new[] { pos.left, pos.top });
            pos.top = 45;
            Assert.True(positions.Update(pos));
            Assert.Equal(45, positions.GetModel(pos.id).top);
            Assert.True(positions.DeleteByMapID(map.id));
            Assert.False(positions.Exists(pos.id));
        }
    }
}
