/*
 * Checks camera, animation and visual-effect components by building them through the EngineTest
 * harness and stepping Frame or Frames with set time steps. Each test then compares transforms,
 * materials and sprites with values worked out from those steps. Camera following and switching
 * come first, then walking limbs, then texture, colour and motion effects. Rotation limits,
 * position locks, normal flipping and light shortening come last.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Engine;
using static UnityEngine.PlayerPrefs;

public class ViewTests : EngineTest
{
    [Fact]
    public void V1_CamerasFollowThePlayersAndSwitchDisplayAlwaysChanges()
    {
        // With two players and smoothSpeed 5, one frame moves the camera only to x 0.5 and leaves
        // y at 0. The backdrop copies P2's y of 4.
        SetInt("NumberOfPlayers", 2);
        GameObject one = Make("P1"), two = Make("P2");
        two.transform.position = new Vector3(10, 4, 0);
        GameObject camera = MainCamera(one, two);
        CameraFolower follow = camera.AddComponent<CameraFolower>();
        follow.smoothSpeed = 5;
        FollowObjectUpDown backdrop = Add<FollowObjectUpDown>("Backdrop");
        backdrop.ToFollow = two.transform;
        Frame();
        Assert.Equal(new Vector3(0.5f, 0, 0), camera.transform.position);
        Assert.Equal(4, backdrop.transform.position.y);
        // With one player and player2 cleared, the next frame gives an x of about 0.45.
        SetInt("NumberOfPlayers", 1);
        follow.player2 = null;
        Frame();
        Assert.Equal(0.45f, camera.transform.position.x, 4);
        // ViewMode 1 makes a new follower settle at z -14.53.
        SetInt("ViewMode", 1);
        GameObject far = Make("Far");
        far.AddComponent<PlayerSearcher>().players = new[] { one };
        far.AddComponent<CameraFolower>();
        Frame();
        Assert.Equal(-14.53f, far.transform.position.z);

        GameObject[] cameras = { Make("Cam0"), Inactive("Cam1"), Inactive("Cam2") };
        Add<SwitchDisplay>("Director").Cameras = cameras;
        // For 20 frames the active index must differ from the last one. FindIndex agreeing with
        // FindLastIndex shows no two cameras are active at once.
        for (int i = 0, previous = 0; i < 20; i++)
        {
            Frame();
            int now = System.Array.FindIndex(cameras, c => c.activeSelf);
            Assert.NotEqual(previous, now);
            Assert.Equal(now, System.Array.FindLastIndex(cameras, c => c.activeSelf));
            previous = now;
        }
    }

    [Fact]
    public void V2_WalkAnimationSwingsWithinItsDegreeWhileMovingAndBobsWhenIdle()
    {
        GameObject body = Body("Walker");
        Limbs(body);
        WalkAnimation walk = body.GetComponent<WalkAnimation>();
        walk.handLock = true;
        WalkAnimationController controller = body.AddComponent<WalkAnimationController>();
        body.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
        // Each of 30 frames keeps Leg1's z within 21 degrees of zero. Euler angles wrap, so the
        // range reads as 0 to 21 or 339 to 360.
        for (int i = 0; i < 30; i++)
        {
            Frame();
            float z = walk.Leg1.transform.localEulerAngles.z;
            Assert.True(z <= 21 || z >= 339);
        }
        Assert.True(walk.active);
        Assert.Equal(100, walk.speed);
        // handLock keeps Hand1 unrotated while Hand2 swings.
        Assert.Equal(Vector3.zero, walk.Hand1.transform.localEulerAngles);
        Assert.NotEqual(Vector3.zero, walk.Hand2.transform.localEulerAngles);

        // At rest the walk turns off and Hand1 bobs to y 0.005.
        body.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Frame();
        Assert.False(walk.active);
        Assert.Equal(0.005f, walk.Hand1.transform.localPosition.y, 4);
        // With CalculateVelocity the controller reads the position change instead, so a 0.04 step
        // with zero velocity turns the walk on again.
        controller.CalculateVelocity = true;
        body.transform.position += new Vector3(0.04f, 0, 0);
        Frame();
        Assert.True(walk.active);
    }

    [Fact]
    public void V2_TexturesColoursAndMotionEffects()
    {
        Sprite[] sprites = { new Sprite(), new Sprite() };
        AnimateTexture flipbook = Add<Image>("Flipbook").gameObject.AddComponent<AnimateTexture>();
        flipbook.AffectSprite = true;
        flipbook.Sprites = sprites;
        Texture[] textures = { new Texture(), new Texture(), new Texture() };
        Material[] tiles = { new Material(), new Material() };
        AnimateTexture Animated(string name)
        {
            GameObject g = Body(name);
            g.GetComponent<Renderer>().materials = tiles;
            AnimateTexture animate = g.AddComponent<AnimateTexture>();
            animate.Textures = textures;
            return animate;
        }
        Material[] lava = Animated("Lava").GetComponent<Renderer>().materials;
        Color[] tints = { Color.cyan, Color.yellow };
        Renderer[] pickles = new Renderer[8];
        for (int i = 0; i < 8; i++)
        {
            (pickles[i] = Add<Renderer>("Pickle")).materials = tiles;
            pickles[i].gameObject.AddComponent<ChangeColorRandomaly>().Colors = tints;
        }
        GraduallyChangeColor glowing = Animated("Glow").gameObject.AddComponent<GraduallyChangeColor>();
        glowing.GetComponent<AnimateTexture>().counter = 1;
        glowing.FirstColor = Color.white;
        SinScale pulse = Add<SinScale>("Pulse");
        pulse.Speed = 1;
        pulse.ChangeStrenght = 2;
        Swing swing = Add<Swing>("Swing");
        swing.delta = 0.1f;
        swing.speed = 1;
        MoveUpDown ui = Add<Image>("Arrow").gameObject.AddComponent<MoveUpDown>(), bob = Add<MoveUpDown>("Bob");
        ui.Speed = bob.Speed = 1;
        ui.Strength = bob.Strength = 10;
        bob.transform.localPosition = new Vector3(1, 2, 3);
        MeshRenderer board = Add<MeshRenderer>("Help");
        board.materials = new[] { new Material() };
        Help help = board.gameObject.AddComponent<Help>();
        help.Player1 = textures[0];
        // Three 0.1 s frames step the flipbook from sprite 0 to sprite 1 by the second frame. The
        // lava's second material goes from texture 1 to texture 0 by the third.
        Frame(0.1f);
        Assert.Same(sprites[0], flipbook.GetComponent<Image>().sprite);
        Assert.Same(textures[0], lava[0].mainTexture);
        Assert.Same(textures[1], lava[1].mainTexture);
        Frame(0.1f);
        Assert.Same(sprites[1], flipbook.GetComponent<Image>().sprite);
        Assert.Same(textures[1], lava[1].mainTexture);
        Frame(0.1f);
        Assert.Same(textures[0], lava[1].mainTexture);
        // Eight pickles each pick a tint at random, and between them both tints must appear.
        Assert.Equal(tints, pickles.Select(p => p.material.color).Distinct().OrderBy(c => c.r));
        // wave is the sine of the 0.3 s elapsed. The glow's red is (1 + wave) / 2, the pulse scale
        // is 1 + wave / 2, and the swing angle is 2·atan(0.1·wave) in degrees. Both the UI arrow
        // and Bob are offset by 10·wave.
        float wave = Mathf.Sin(0.3f);
        Assert.Equal((1 + wave) / 2, glowing.GetComponent<Renderer>().materials[1].color.r, 3);
        Assert.Equal(1 + wave / 2, pulse.transform.localScale.x, 3);
        Assert.Equal(2 * System.Math.Atan(0.1 * wave) * 180 / System.Math.PI, swing.transform.localEulerAngles.z, 2);
        Assert.Equal(10 * wave, ui.GetComponent<Image>().rectTransform.anchoredPosition.y, 3);
        Assert.Equal(new Vector3(1, 2 + 10 * wave, 3), bob.transform.localPosition);
        Assert.Same(textures[0], help.GetComponent<MeshRenderer>().material.mainTexture);

        // At Quality 1 the new AnimateTexture is destroyed after a frame, but the second material
        // is still left on texture 1.
        SetInt("Quality", 1);
        AnimateTexture still = Animated("Still");
        Frame(0.3f);
        Assert.True(still == null);
        Assert.Same(textures[1], still.GetComponent<Renderer>().materials[1].mainTexture);
    }

    [Fact]
    public void V2_RotationLimitsLocksMeshesAndLights()
    {
        Rotate plain = Add<Rotate>("Plain"), advanced = Add<Rotate>("Advanced");
        plain.speed = new Vector3(0, 0, 90);
        plain.Limit = true;
        plain.maxAngles = new Vector3(360, 360, 45);
        advanced.speed = new Vector3(0, 0, -90);
        advanced.AdvancedLimit = true;
        advanced.BottomMax = new Vector3(0, 0, -30);
        LockRotation once = Add<LockRotation>("Once"), always = Add<LockRotation>("Always");
        once.Position = always.Position = new Vector3(1, 1, 0);
        always.ConstantPosition = true;
        TruePositionLock pinned = Add<TruePositionLock>("Pinned");
        pinned.Position = new Vector3(0, 7, 0);
        Mesh mesh = new Mesh { normals = new[] { new Vector3(0, 0, 1) } };
        mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
        MeshFilter[] domes = { Add<MeshFilter>("Dome"), Add<MeshFilter>("Dome"), Add<MeshFilter>("Empty") };
        domes[0].mesh = domes[1].mesh = mesh;
        foreach (MeshFilter dome in domes) dome.gameObject.AddComponent<ReverseNormals>();
        GameObject beam = Make("Beam"), floor = Make("Floor");
        beam.transform.localScale = new Vector3(1, 4, 1);
        beam.AddComponent<ShortenLight>().ScaleModifier = 1;
        floor.transform.position = new Vector3(0, -1.5f, 0);
        floor.transform.localScale = new Vector3(10, 1, 1);
        floor.AddComponent<Collider>();
        // After 0.75 s at 90 degrees per second, plain passes its 45 limit and advanced passes its
        // -30 bottom, so both speeds reverse.
        Frames(3, 0.25f);
        Assert.Equal(-90, plain.speed.z);
        Assert.Equal(90, advanced.speed.z);
        // once places itself at (1,1,0) and then removes itself. always and pinned are moved and
        // reset on the next frame.
        Assert.True(once == null);
        Assert.Equal(new Vector3(1, 1, 0), once.transform.position);
        always.transform.position = pinned.transform.position = Vector3.zero;
        Frame();
        Assert.Equal(new Vector3(1, 1, 0), always.transform.position);
        Assert.Equal(new Vector3(0, 7, 0), pinned.transform.position);
        // ReverseNormals flips the single normal and swaps the first two triangle indices. The
        // dome with no mesh gets a MeshCollider.
        Assert.Equal(new Vector3(0, 0, -1), domes[1].mesh.normals[0]);
        Assert.Equal(new[] { 1, 0, 2 }, domes[1].mesh.GetTriangles(0));
        Assert.NotNull(domes[2].GetComponent<MeshCollider>());
        // While the floor lies under it, the beam shortens from 4 to about 2. Two frames after the
        // floor is destroyed, it is back to 4.
        Assert.InRange(beam.transform.localScale.y, 1.9f, 2.05f);
        Object.Destroy(floor);
        Frames(2);
        Assert.Equal(4, beam.transform.localScale.y, 2);
    }
}
