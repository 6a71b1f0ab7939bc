/*
 * Round-trip tests for the level, body and particle source formats. Each test fills a source,
 * writes it to a fresh temporary file with WriteBinary, reads it into a new object with
 * ReadBinary, and compares every field. Floats are compared exactly because they go through the
 * binary form bit for bit.
 */
using System.IO;
using Box2DX.Collision;
using Box2DX.Common;
using ContentLibrary;
using Microsoft.Xna.Framework;
using Xunit;

namespace MindBender.Tests
{
    public class ContentLibraryTests
    {
        private static string TempFile()
        {
            // GetRandomFileName only makes up a name and creates no file, so each test writes to
            // its own path.
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
        }

        [Fact]
        public void LevelSourceRoundTripsEveryField()
        {
            LevelSource level = new LevelSource();
            // The arguments are type, location, association and direction. The second object uses
            // association -1 and x = 400.5, so negative and fractional values must both survive
            // the round trip.
            level.Add(new GameObjectSource(GameObjectContent.OBJECT_TYPE_PLAYER, new Vec2(110, 90), 2, 1));
            level.Add(new GameObjectSource(GameObjectContent.GATE, new Vec2(400.5f, 300), -1, 4));
            string path = TempFile();
            level.WriteBinary(path);

            LevelSource read = new LevelSource();
            read.ReadBinary(path);

            Assert.Equal(2, read.GameObjectSources.Count);
            for (int i = 0; i < 2; i++)
            {
                GameObjectSource expected = level.GameObjectSources[i], actual = read.GameObjectSources[i];
                Assert.Equal(expected.Type, actual.Type);
                Assert.Equal(expected.Location.X, actual.Location.X);
                Assert.Equal(expected.Location.Y, actual.Location.Y);
                Assert.Equal(expected.Association, actual.Association);
                Assert.Equal(expected.Direction, actual.Direction);
            }

            // A shorter level written over the file leaves none of the longer one's bytes.
            level.GameObjectSources.RemoveAt(1);
            level.WriteBinary(path);
            // The expected length is the 4-byte count plus a single object of 20 bytes. A write
            // that appended, or that left the old second object's tail, would give a longer file.
            Assert.Equal(4 + 20, new FileInfo(path).Length);
        }

        [Fact]
        public void BodySourceRoundTripsShapesAndDamping()
        {
            BodyInstructionsSource body = new BodyInstructionsSource(0.5f, 0.25f, true);
            // This overload takes x, y, radius, density, friction and restitution, in the order
            // the assertions below read them back.
            body.AddCircleDef(1, 2, 10, 0.001f, 0.3f, 0.4f);
            body.AddBoxDef(20, 10, 0.002f, 0.75f, 0.1f);
            string path = TempFile();
            body.WriteBinary(path);

            BodyInstructionsSource read = new BodyInstructionsSource();
            read.ReadBinary(path);

            CircleDef circle = read.CircleDefs[0];
            Assert.Single(read.CircleDefs);
            Assert.Equal(1, circle.LocalPosition.X);
            Assert.Equal(2, circle.LocalPosition.Y);
            Assert.Equal(10, circle.Radius);
            Assert.Equal(0.001f, circle.Density);
            Assert.Equal(0.3f, circle.Friction);
            Assert.Equal(0.4f, circle.Restitution);
            PolygonDef box = read.PolygonDefs[0];
            Assert.Single(read.PolygonDefs);
            Assert.Equal(4, box.VertexCount);
            for (int i = 0; i < 4; i++)
            {
                // The vertices are compared with the source's own, rather than with fixed values,
                // so the test does not depend on the corner order AddBoxDef uses. The check below
                // it only pins the magnitudes to the half extents.
                Assert.Equal(body.PolygonDefs[0].Vertices[i].X, box.Vertices[i].X);
                Assert.Equal(body.PolygonDefs[0].Vertices[i].Y, box.Vertices[i].Y);
            }
            Assert.Equal(20, System.Math.Abs(box.Vertices[0].X));
            Assert.Equal(10, System.Math.Abs(box.Vertices[0].Y));
            Assert.Equal(0.002f, box.Density);
            Assert.Equal(0.75f, box.Friction);
            Assert.Equal(0.1f, box.Restitution);
            Assert.Equal(0.5f, read.LinearDamping);
            Assert.Equal(0.25f, read.AngularDamping);
            Assert.True(read.FixedRotation);
        }

        [Fact]
        public void ParticleSourceRoundTripsColoursAndMarkers()
        {
            ParticleInstructionsSource particle = new ParticleInstructionsSource();
            // The channels differ from one another and the alphas vary (4, 255 and 0), so swapped
            // bytes or a dropped alpha would fail the comparison.
            particle.ColorInstructions = new Color[] { new Color(1, 2, 3, 4), new Color(250, 128, 0, 255), new Color(9, 8, 7, 0) };
            particle.ColorMarkers = new float[] { 0.25f, 0.75f };
            particle.DeltaSize = 1.5f;
            particle.VelocityDampRate = 0.9f;
            particle.MinDeltaTheta = -3;
            particle.MaxDeltaTheta = 5;
            string path = TempFile();
            particle.WriteBinary(path);

            ParticleInstructionsSource read = new ParticleInstructionsSource();
            read.ReadBinary(path);

            Assert.Equal(particle.ColorInstructions, read.ColorInstructions);
            Assert.Equal(particle.ColorMarkers, read.ColorMarkers);
            Assert.Equal(1.5f, read.DeltaSize);
            Assert.Equal(0.9f, read.VelocityDampRate);
            Assert.Equal(-3, read.MinDeltaTheta);
            Assert.Equal(5, read.MaxDeltaTheta);
        }
    }
}
