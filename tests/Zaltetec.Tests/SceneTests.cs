/*
 * Tests ZaltetecSceneRenderData. Each RenderScene writes a "scene rendered" line with the
 * renderer, the mode, the entity and light counts, the camera and the path settings, and the tests
 * read it from the captured screen. The cases cover camera setup and freeing, entity and light
 * indices, render settings, statistics, materials shared by instances of one mesh, and a
 * material's textures and channel links. Dispose frees the scene after each test.
 */
using System;
using System.Linq;
using Xunit;
using Zaltetec;

namespace Zaltetec.Tests
{
    public class SceneTests : IDisposable
    {
        private readonly ZaltetecSceneRenderData scene = new ZaltetecSceneRenderData();
        private readonly System.IO.StringWriter screen = Screen.Capture();

        public void Dispose()
        {
            scene.Dispose();
        }

        private string[] Lines()
        {
            return screen.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void CameraRendersTheSceneAndIsFreedOnDispose()
        {
            using (var check = new ZaltetecMemoryCheck())
            {
                var camera = new ZaltetecCamera(640, 480);
                scene.RenderScene();
                scene.SetRenderCamera(camera);
                // The first render has no camera and the second has one, so the two lines differ
                // in that field.
                scene.RenderScene();
                Assert.Contains("no camera set", Lines()[0]);
                Assert.Contains("camera 640x480", Lines()[1]);
                camera.Dispose();
                // With the camera disposed, the check expects no live block made since it started.
                Assert.Equal(0, check.CheckMemoryLeaks());
            }
            // The scene is disposed twice here and once more by Dispose after the test, and the
            // test expects every call after the first to be harmless.
            scene.Dispose();
            scene.Dispose();
        }

        [Fact]
        public void EntitiesAndLightsAreCountedInTheRenderedFrame()
        {
            var mesh = new ZaltetecMeshComponent();
            var transform = new ZaltetecTransformComponent();
            var light = new ZaltetecAreaLight();
            // Registering the same transform and mesh twice gives two entities, 0 and 1; lights
            // are numbered separately and start at 0.
            Assert.Equal(0, scene.RegisterEntity(transform, mesh));
            Assert.Equal(1, scene.RegisterEntity(transform, mesh));
            Assert.Equal(0, scene.RegisterLight(light, transform));
            scene.UpdateTransform(1, new ZaltetecTransformComponent());
            scene.UpdateLight(new ZaltetecAreaLight(), 0);
            scene.RenderScene();

            scene.UnregisterEntity(0);
            // Index 0 isn't reused after UnregisterEntity: the next entity gets 2, and two
            // entities remain, 1 and 2.
            Assert.Equal(2, scene.RegisterEntity(transform, mesh));
            scene.UnregisterLight(0);
            scene.RenderScene();

            // Clear drops all entities and lights, which gives the third line its zero counts.
            scene.Clear();
            scene.RenderScene();
            Assert.Contains("2 entities, 1 lights", Lines()[0]);
            Assert.Contains("2 entities, 0 lights", Lines()[1]);
            Assert.Contains("0 entities, 0 lights", Lines()[2]);
        }

        [Fact]
        public void RenderSettingsAreKeptAndRendered()
        {
            scene.SetRenderer(ZaltetecRendererType.PathTracer);
            scene.ChangeRendermode(ZaltetecRenderMode.Normal);
            scene.SetNextEventEstimation(true);
            scene.SetMaxPathDepth(8);
            scene.SetMaxTransmissivePathDepth(4);
            scene.SetMaxSecondaryRayLevel(2);
            // GetRenderMode's result is cast back to the enum to compare it with the mode that was
            // set.
            Assert.Equal(ZaltetecRenderMode.Normal, (ZaltetecRenderMode)scene.GetRenderMode());
            Assert.True(scene.GetNextEventEstimation());
            Assert.Equal((8, 4, 2), (scene.GetMaxPathDepth(), scene.GetMaxTransmissivePathDepth(), scene.GetMaxSecondaryRayLevel()));
            scene.RenderScene();
            // The line shows the values set above: NEE on, and depths 8/4/2 in the order path,
            // transmissive path, secondary ray level.
            Assert.Equal("scene rendered: PathTracer, Normal, 0 entities, 0 lights, no camera set, NEE on, depths 8/4/2", Lines()[0]);
        }

        [Fact]
        public void StatisticsAreWrittenOnlyOnceOpened()
        {
            scene.RegisterEntity(new ZaltetecTransformComponent(), new ZaltetecMeshComponent());
            // PostFrame and RenderStatistics called before OpenRenderStatistics write nothing.
            scene.PostFrame();
            scene.RenderStatistics();
            Assert.Empty(Lines());
            scene.OpenRenderStatistics();
            scene.PostFrame();
            scene.RenderStatistics();
            // The 2 frames include the PostFrame made before statistics were opened; the one
            // registered mesh gives one material.
            Assert.Equal(new[] { "render statistics: 2 frames, 1 entities, 0 lights, 1 materials" }, Lines());
        }

        [Fact]
        public void InstancesOfOneMeshShareAMaterialUntilSeparated()
        {
            var mesh = new ZaltetecMeshComponent();
            var transform = new ZaltetecTransformComponent();
            int first = scene.RegisterEntity(transform, mesh);
            int second = scene.RegisterEntity(transform, mesh);
            int other = scene.RegisterEntity(transform, new ZaltetecMeshComponent());
            // Both instances of mesh share offset 0, the other mesh's material follows at 1, and
            // each mesh has one material.
            Assert.Equal((0, 0, 1), (scene.GetMaterialOffset(first), scene.GetMaterialOffset(second), scene.GetMaterialOffset(other)));
            Assert.Equal(1, scene.GetMaterialCount(first));

            scene.GetMaterial(first, 0).Metallic = 0.5f;
            // Metallic set through the first instance shows in the second, because the two share
            // one material.
            Assert.Equal(0.5f, scene.GetMaterial(second, 0).Metallic);

            // Separating copies the shared material to the end of the list, at offset 2, keeping
            // Metallic 0.5; after that, changes through second no longer reach first.
            scene.CreateSeparateMaterialsForInstance(second);
            Assert.Equal(2, scene.GetMaterialOffset(second));
            Assert.Equal(0.5f, scene.GetMaterial(2).Metallic);
            scene.GetMaterial(second, 0).Metallic = 1f;
            Assert.Equal(0.5f, scene.GetMaterial(first, 0).Metallic);

            var own = new ZaltetecMaterial { Metallic = 0.25f };
            // SetMaterial on the first instance's slot 0 writes global index 0, which
            // GetMaterial(0) reads back.
            scene.SetMaterial(first, 0, own);
            Assert.Equal(0.25f, scene.GetMaterial(0).Metallic);
        }

        [Fact]
        public void MaterialTexturesAndChannelLinks()
        {
            var material = new ZaltetecMaterial();
            var albedo = new ZaltetecTextureInstance();
            var normal = new ZaltetecTextureInstance { Type = ZaltetecTextureType.Texture3D };
            // A texture instance defaults to Texture2D.
            Assert.Equal(ZaltetecTextureType.Texture2D, albedo.Type);
            Assert.Equal(ZaltetecTextureType.Texture3D, normal.Type);

            material.AddTexture(albedo);
            material.AddTexture(normal);
            Assert.Equal(new[] { ZaltetecTextureType.Texture2D, ZaltetecTextureType.Texture3D }, material.Textures.Select(t => t.Type));
            // With two textures, a first argument of 1 is accepted but 2 is rejected, and a second
            // argument of 4 is rejected while 3 is accepted.
            Assert.True(material.LinkTextureChannel(1, 3, 0));
            Assert.False(material.LinkTextureChannel(2, 0, 0));
            Assert.False(material.LinkTextureChannel(0, 4, 0));

            // RemoveTexture takes out that instance, leaving only the Texture3D one.
            material.RemoveTexture(albedo);
            Assert.Equal(ZaltetecTextureType.Texture3D, Assert.Single(material.Textures).Type);

            // Setting Textures replaces the whole list; with one texture left, a first argument of
            // 1 is now rejected.
            material.Textures = new System.Collections.Generic.List<ZaltetecTextureInstance> { albedo };
            Assert.Equal(ZaltetecTextureType.Texture2D, Assert.Single(material.Textures).Type);
            Assert.False(material.LinkTextureChannel(1, 0, 0));
        }
    }
}
