/*
 * Runs a map and its door positions through add, read, update and delete on SQL Server, with both
 * tables reset by InitTable first. Position rows hang on the map's id, which is read from the
 * inserted row.
 */
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.SqlServer
{
    [Collection("Start")]
    public class MapTests
    {
        [Fact]
        public void MapsAndDoorPositions()
        {
            PluginApplication app = SqlServerStart.Start();
            IAccMap maps = app.Get<IAccMap>();
            IAccMapdoorpos positions = app.Get<IAccMapdoorpos>();
            maps.InitTable();
            positions.InitTable();

            Assert.Equal(1, maps.Add(new AccMap { map_name = "Floor 1", map_path = @"maps\floor1.png", width = 800, height = 600 }));
            Assert.True(maps.Exists("Floor 1"));
            AccMap map = maps.DataConvert(maps.GetList("map_name='Floor 1'").Tables[0].Rows[0]);
            map.width = 1024;
            Assert.True(maps.Update(map));
            Assert.Equal(1024, maps.GetModel(map.id).width);

            Assert.Equal(1, positions.Add(new AccMapdoorpos { map_id = map.id, map_door_id = 3, left = 10, top = 20, width = 5 }));
            AccMapdoorpos pos = positions.DataConvert(positions.GetList("map_id=" + map.id).Tables[0].Rows[0]);
            Assert.Equal(10, pos.left);
            Assert.Equal(20, pos.top);
            // Only top changes, so the update shows when the position is read back by its id.
            pos.top = 25;
            Assert.True(positions.Update(pos));
            Assert.Equal(25, positions.GetModel(pos.id).top);
            // Positions are removed by map id before the map itself, and then both are checked to
            // be gone.
            Assert.True(positions.DeleteByMapID(map.id));
            Assert.False(positions.Exists(pos.id));
            Assert.True(maps.Delete(map.id));
            Assert.False(maps.Exists("Floor 1"));
        }
    }
}
