/*
 * Round-trips save records through two protobuf type models: MySerializer for construction,
 * cluster, inventory and planet records, and UserSerial for the user record. RoundTrip writes a
 * record to a memory stream, rewinds it and reads it back as a given type, often a base type, so
 * each check also shows that the concrete subtype is restored from the stream. Bytes returns the
 * raw encoding, so the tests can check which fields are written and which are left out. Snapped
 * builds one fully filled snapped-construct record that the list check reuses.
 */
using System;
using System.IO;
using ProtoBuf.Meta;
using UnityEngine;
using userData;
using Xunit;

namespace Game.Tests
{
    public class SaveRecordTests
    {
        /// <summary>
        /// Reads back as readAs rather than as obj's own type, so passing a base type tests that
        /// the model records and restores the subtype.
        /// </summary>
        static object RoundTrip(TypeModel model, object obj, Type readAs)
        {
            MemoryStream ms = new MemoryStream();
            model.Serialize(ms, obj);
            // Rewinds to the start; without this the read would begin after the bytes just
            // written.
            ms.Position = 0;
            return model.Deserialize(ms, null, readAs);
        }

        static byte[] Bytes(TypeModel model, object obj)
        {
            MemoryStream ms = new MemoryStream();
            model.Serialize(ms, obj);
            // ToArray copies the whole buffer whatever Position is, so the result is exactly what
            // Serialize wrote; an empty array means no field was emitted.
            return ms.ToArray();
        }

        /// <summary>
        /// Every array holds distinct values, including a negative connection, zeros and a short
        /// beyond byte range (indexInConstruct 300). A field written with too narrow a type, or
        /// swapped with another, then shows up in the asserts.
        /// </summary>
        static ConstructInfoSnapped01 Snapped(int myIndex, int formationIndex)
        {
            return new ConstructInfoSnapped01 {
                myIndex = myIndex, numShapes = 1, formationIndex = formationIndex, ugLayer = true,
                shapes = new[] { new ShapeInfo02 {
                    numFaces = 4, connections = new short[] { 1, 0, -1 }, twists = new byte[] { 2, 0 },
                    substanceIndex = 5, shapeIndex = 7, constructIds = new[] { 9, 0 }, indexInConstruct = 300,
                    faceBackToMe = new byte[] { 3 } } },
                tileCovers = new[] { new TileCoverInfo01 {
                    type = 1, substance = 2, indexInConstruct = 12, connections = new short[] { 4, 5 }, constructIds = new[] { 6 } } },
            };
        }

        [Fact]
        public void SaveRecords_RoundTripWithSubtypesAndValues()
        {
            MySerializer model = new MySerializer();

            // Two entries that differ in myIndex and formationIndex (-1 against 3) check that
            // element order and negative values survive. The list is read back as
            // ConstructionInfoListBase.
            ConstructionInfoList list = new ConstructionInfoList { infos = new ConstructInfoBase[] { Snapped(1, -1), Snapped(2, 3) } };
            ConstructionInfoList listBack = Assert.IsType<ConstructionInfoList>(RoundTrip(model, list, typeof(ConstructionInfoListBase)));
            Assert.Equal(2, listBack.infos.Length);
            // The array element type is ConstructInfoBase, so IsType checks that the subtype was
            // restored for each element.
            ConstructInfoSnapped01 a = Assert.IsType<ConstructInfoSnapped01>(listBack.infos[0]);
            ConstructInfoSnapped01 b = Assert.IsType<ConstructInfoSnapped01>(listBack.infos[1]);
            Assert.Equal(-1, a.formationIndex);
            Assert.Equal(3, b.formationIndex);
            Assert.Equal(new[] { 1, 2 }, new[] { a.myIndex, b.myIndex });
            Assert.True(b.ugLayer);
            ShapeInfo02 s = b.shapes[0];
            Assert.Equal((byte)4, s.numFaces);
            Assert.Equal(new short[] { 1, 0, -1 }, s.connections);
            Assert.Equal(new byte[] { 2, 0 }, s.twists);
            Assert.Equal(new[] { 9, 0 }, s.constructIds);
            Assert.Equal((short)300, s.indexInConstruct);
            Assert.Equal(new byte[] { 3 }, s.faceBackToMe);
            Assert.Equal(new short[] { 4, 5 }, b.tileCovers[0].connections);
            Assert.Equal((byte)2, b.tileCovers[0].substance);

            // A cluster inside a cluster holding a fixed construct checks that records nest
            // through the constructs array. positionOffset leaves z unset, so the 0 read back
            // checks the default.
            ClusterInfo01 cluster = new ClusterInfo01 { myIndex = 4, anchorConstructSeqIndex = 1, constructs = new ConstructInfoBase[] {
                new ClusterInfo01 { myIndex = 5, constructs = new ConstructInfoBase[] {
                    new ConstructInfoFixed01 { myIndex = 6, formationIndex = 2, numShapes = 1,
                        rotation = new SerializableQuat { w = 1 }, positionOffset = new SerializableVector3 { x = 1.5f, y = -2f },
                        shapes = new[] { new ShapeInfo02 { numFaces = 3 } } } } } } };
            ClusterInfo01 cBack = Assert.IsType<ClusterInfo01>(RoundTrip(model, cluster, typeof(ClusterInfo01)));
            Assert.Equal((short)1, cBack.anchorConstructSeqIndex);
            ClusterInfo01 inner = Assert.IsType<ClusterInfo01>(Assert.Single(cBack.constructs));
            ConstructInfoFixed01 f = Assert.IsType<ConstructInfoFixed01>(Assert.Single(inner.constructs));
            Assert.Equal(new[] { 5, 6, 2 }, new[] { inner.myIndex, f.myIndex, f.formationIndex });
            Assert.Equal(1f, f.rotation.w);
            Assert.Equal(new[] { 1.5f, -2f, 0f }, new[] { f.positionOffset.x, f.positionOffset.y, f.positionOffset.z });
            Assert.Equal((byte)3, f.shapes[0].numFaces);

            // The zeros between non-zero amounts check that positions in the array are kept, not
            // just the filled entries.
            MaterialInventory inv = new MaterialInventory { inventory = new[] { 0, 12, 0, 7 } };
            MaterialInventory invBack = Assert.IsType<MaterialInventory>(RoundTrip(model, inv, typeof(MaterialInventoryBase)));
            Assert.Equal(new[] { 0, 12, 0, 7 }, invBack.inventory);

            PlanetInfo planet = new PlanetInfo {
                spawnPoint = new SerializableVector3 { x = 1f, y = 2.5f, z = -3f },
                spawnRotation = new SerializableQuat { x = 0.5f, y = 0.5f, z = 0.5f, w = 0.5f } };
            PlanetInfo pBack = Assert.IsType<PlanetInfo>(RoundTrip(model, planet, typeof(PlanetInfo)));
            // The read-back SerializableVector3 is assigned straight to a Vector3, so the record
            // type converts to Vector3.
            Vector3 spawn = pBack.spawnPoint;
            Assert.Equal(new[] { 1f, 2.5f, -3f }, new[] { spawn.x, spawn.y, spawn.z });
            Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f }, new[] { pBack.spawnRotation.x, pBack.spawnRotation.y, pBack.spawnRotation.z, pBack.spawnRotation.w });
        }

        [Fact]
        public void EmptyStream_ReadsAsPlainMaterialInventoryBase()
        {
            // An empty stream carries no subtype, so the model is expected to create the declared
            // base type itself rather than return null or a MaterialInventory.
            object back = new MySerializer().Deserialize(new MemoryStream(), null, typeof(MaterialInventoryBase));
            Assert.NotNull(back);
            Assert.Equal(typeof(MaterialInventoryBase), back.GetType());
            Assert.False(back is MaterialInventory);
        }

        [Fact]
        public void UserRecord_RoundTripsOmitsEmptyAndKeepsUnknownFields()
        {
            UserSerial model = new UserSerial();

            UserInfo back = Assert.IsType<UserInfo>(RoundTrip(model, new UserInfo { email = "a@b.c", planetName = "Zed" }, typeof(UserInfo)));
            Assert.Equal("a@b.c", back.email);
            Assert.Equal("Zed", back.planetName);

            // Empty and null strings are both left out, so a record with neither field set encodes
            // to zero bytes.
            Assert.Empty(Bytes(model, new UserInfo { email = "", planetName = null }));
            // Only field 1 is written: tag 0x0A, length 5, then the five characters.
            byte[] onlyEmail = Bytes(model, new UserInfo { email = "a@b.c", planetName = "" });
            Assert.Equal(7, onlyEmail.Length);
            // 0x0A is field 1 with the length-delimited wire type: 1 << 3 | 2 = 10.
            Assert.Equal(new byte[] { 0x0A, 5 }, new[] { onlyEmail[0], onlyEmail[1] });

            // email "x", then unknown field 3 as varint 150.
            byte[] raw = { 0x0A, 0x01, (byte)'x', 0x18, 0x96, 0x01 };
            // Reads the raw bytes directly, not through a round trip, so the record holds a field
            // the type does not declare.
            UserInfo withUnknown = Assert.IsType<UserInfo>(model.Deserialize(new MemoryStream(raw), null, typeof(UserInfo)));
            Assert.Equal("x", withUnknown.email);
            Assert.Null(withUnknown.planetName);
            // Writing the record again reproduces raw byte for byte. The unknown field is
            // therefore kept on read and written back after field 1.
            Assert.Equal(raw, Bytes(model, withUnknown));
        }
    }
}
