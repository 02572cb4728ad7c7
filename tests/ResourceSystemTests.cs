/*
 * Runs the resource system against bundles and a manifest served over HTTP on loopback. The
 * constructor resets Engine and picks a free port. It starts a listener thread that answers from
 * _served and counts each path in _hits, then builds a manifest of bundles, assets and a scene and
 * serializes it to /manifest. Last, it initialises storage with a file cache under the temp data
 * path and waits for the manifest. Tests drive every asynchronous request with RunUntil, which
 * steps frames until a condition holds, and read _hits to see how often the server was really
 * asked. Dispose shuts storage down, closes the listener and deletes the test folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GARDETOR.AsyncRequests;
using GARDETOR.ResourceSystem;
using GARDETOR.ResourceSystem.DefaultImplementations;
using GARDETOR.ResourceSystem.Exceptions;
using GARDETOR.ResourceSystem.Exceptions.Assets;
using GARDETOR.ResourceSystem.Exceptions.ExternalResource;
using GARDETOR.ResourceSystem.Models;
using GARDETOR.ResourceSystem.Monitor;
using PrideRen.ResourceSystem;
using PrideRen.ResourceSystem.InitializeSystem;
using ResourceSystem.InstantiateSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using AssetBundleManifest = GARDETOR.ResourceSystem.Models.AssetBundleManifest;
using AssetInfo = GARDETOR.ResourceSystem.Models.AssetInfo;
using BundleInfo = GARDETOR.ResourceSystem.Models.BundleInfo;
using ResourceStorage = GARDETOR.ResourceSystem.ResourceStorage;
using SceneInfo = GARDETOR.ResourceSystem.Models.SceneInfo;

/// <summary>
/// The resource system as the start sets it up (RSHelper.Init, LoadManifest), on bundles and a
/// manifest served by a local HTTP listener.
/// </summary>
public class ResourceSystemTests : IDisposable
{
    /// <summary>
    /// Bytes served as icons/star.png inside the textures bundle; the star texture and its size are
    /// loaded from them.
    /// </summary>
    internal static readonly byte[] StarPng = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 32, 0, 0, 0, 16, 8, 6, 0, 0, 0 };

    /// <summary>
    /// _served maps request paths to response bodies. _hits counts requests per path and is written
    /// by the Serve thread under a lock.
    /// </summary>
    private readonly Dictionary<string, byte[]> _served = new Dictionary<string, byte[]>();
    private readonly Dictionary<string, int> _hits = new Dictionary<string, int>();
    private readonly HttpListener _listener = new HttpListener();
    private readonly string _url;
    private readonly string _resourceFile = Path.Combine(Application.dataPath, "Resources", "ResourceSystemTests", "greeting.txt");
    private readonly GameObject _referrer;

    public ResourceSystemTests()
    {
        Engine.Reset();
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "rs-tests-" + Guid.NewGuid().ToString("N"));

        // Binding to port 0 lets the OS choose a free port. The probe is stopped again so the
        // HttpListener prefix can take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        _url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        _listener.Prefixes.Add(_url);
        _listener.Start();
        // Serve runs on a pool thread for the whole test and returns once the listener is closed.
        ThreadPool.QueueUserWorkItem(_ => Serve());

        var manifest = new AssetBundleManifest();
        // Each bundle zips one file under the bundle's name and lists the assets it claims. ui
        // claims panel and ghost but holds only panel.txt, which the missing-asset test depends
        // on.
        AddBundle(manifest, "textures", Bundles.Zip("textures", "icons/star.png", StarPng), "star");
        AddBundle(manifest, "ui", Bundles.Zip("ui", "panel.txt", Encoding.UTF8.GetBytes("panel text")), "panel", "ghost");
        AddBundle(manifest, "scenes", Bundles.Zip("scenes", "arena.unity", new byte[0]), "arena");
        AddBundle(manifest, "props", Bundles.Zip("props", "crate.prefab", new byte[0]), "crate");
        // huge and lost get no zip, so nothing is served for them. huge is given a size of
        // long.MaxValue / 4 to exceed any free space; lost gets 10, so its download is tried and
        // answered with 404.
        AddBundle(manifest, "huge", null, "big").Size = long.MaxValue / 4;
        AddBundle(manifest, "lost", null, "gone").Size = 10;
        AddAsset(manifest, "star");
        // panel depends on star, so loading panel also brings in the textures bundle.
        AddAsset(manifest, "panel", "star");
        AddAsset(manifest, "ghost");
        AddAsset(manifest, "crate");
        AddAsset(manifest, "big");
        AddAsset(manifest, "gone");
        // arena lives in the scenes bundle and depends on star, so loading the scene also loads
        // textures.
        manifest.SceneInfos.Add("arena", new SceneInfo("arena") { SceneCategory = "battle", Dependencies = { "star" } });
        _served["/manifest"] = new CustomManifestSerializer().Serialize(manifest);
        _served["/data/config.txt"] = Encoding.UTF8.GetBytes("speed=3");

        // Bundles are fetched below _url + "bundles"; the textures bundle, for example, is
        // requested at /bundles/textures and counted under that path.
        RSHelper.Init(Path.Combine(Engine.DataPath, "FileCache"), _url + "bundles");
        var request = RSHelper.LoadManifest(_url + "manifest");
        // The constructor waits here so every test starts with the manifest already loaded.
        RunUntil(() => request.Finished);
        _referrer = new GameObject("referrer");
    }

    private ResourceStorage Storage
    {
        get { return RSHelper.Storage; }
    }

    public void Dispose()
    {
        RSHelper.Shutdown();
        _listener.Close();
        if (File.Exists(_resourceFile))
        {
            Directory.Delete(Path.GetDirectoryName(_resourceFile), true);
        }
        Directory.Delete(Engine.DataPath, true);
    }

    [Fact]
    public void LoadManifestTakesTheServedManifest()
    {
        Assert.True(Storage.IsManifestLoaded);
        // "PANEL" in capitals still finds the ui bundle, so asset-name lookup ignores case.
        Assert.Equal("ui", Storage.Manifest.GetBundleByAssetName("PANEL").Name);
        Assert.Equal(new[] { "star" }, Storage.Manifest.GetAssetInfo("panel").Dependencies);
    }

    [Fact]
    public void DownloadBundleFillsTheFileCacheOnce()
    {
        // The first download reaches the server. The second request for the same bundle is
        // resolved straight after Start, with the same data, and the server counts one hit.
        var first = Storage.Bundles.DownloadBundle("textures");
        first.Start();
        RunUntil(() => first.Finished);

        var second = Storage.Bundles.DownloadBundle("textures");
        second.Start();
        Assert.True(first.Resolved && second.Resolved);
        Assert.Equal(first.TypedData, second.TypedData);
        Assert.True(Storage.IsBundleForAssetInCache("star"));
        Assert.Equal(1, _hits["/bundles/textures"]);
    }

    [Fact]
    public void AssetLoadsWithItsDependenciesAndIsReleasedWithItsReferrer()
    {
        // Loaded assets are tied to _referrer. After Unload on that referrer, panel and its
        // dependency star leave the cache and no bundle stays in memory. panel then compares equal
        // to null through Unity's overloaded == for destroyed objects.
        var list = RSHelper.GetAssetList<TextAsset>(_referrer, new List<string> { "panel" });
        list.Start();
        RunUntil(() => list.Finished);

        var panel = list.TypedData[0];
        Assert.Equal("panel text", panel.text);
        Assert.True(Storage.AssetsCache.InCache("star"));
        // The names are sorted so the check does not depend on the order in which the bundles were
        // loaded.
        Assert.Equal(new[] { "textures", "ui" }, Sorted(new DebugSliceBuilder(Storage).Create().BundlesInMemory));

        Storage.AssetsCache.Unload(_referrer);
        Assert.False(Storage.AssetsCache.InCache("panel") || Storage.AssetsCache.InCache("star"));
        Assert.Empty(new DebugSliceBuilder(Storage).Create().BundlesInMemory);
        Assert.True(panel == null);
    }

    [Fact]
    public void LoadTextureGivesTheTextureAndItsSizeOrNullsForAMissingAsset()
    {
        var results = new List<KeyValuePair<Texture2D, UnityHelpers.StrictVector2?>>();
        // Each callback gets a texture and a size; for a name absent from the manifest it gets two
        // nulls. Results are found by content, so either arrival order passes.
        RSHelper.LoadTexture(_referrer, "star", (texture, size) => results.Add(new KeyValuePair<Texture2D, UnityHelpers.StrictVector2?>(texture, size)));
        RSHelper.LoadTexture(_referrer, "nothing", (texture, size) => results.Add(new KeyValuePair<Texture2D, UnityHelpers.StrictVector2?>(texture, size)));
        RunUntil(() => results.Count == 2);

        var star = results.Find(r => r.Key != null);
        Assert.Equal(32, star.Value.Value.x);
        Assert.Equal(16, star.Value.Value.y);
        Assert.Contains(results, r => r.Key == null && r.Value == null);
    }

    [Fact]
    public void SceneLoadsAfterItsBundlesAndDependencies()
    {
        // DontDestroyOnLoad keeps _referrer alive through the Single-mode load, which would
        // otherwise destroy it with the old scene.
        UnityEngine.Object.DontDestroyOnLoad(_referrer);
        var request = Storage.AssetsCache.LoadScene("arena", LoadSceneMode.Single, _referrer);
        request.Start();
        RunUntil(() => request.Finished);

        Assert.True(request.Resolved);
        Assert.Equal("arena", SceneManager.GetActiveScene().name);
        Assert.True(Storage.AssetsCache.InCache("arena") && Storage.AssetsCache.InCache("star"));
    }

    [Fact]
    public void ExternalDataWithAVersionIsDownloadedOnceThroughTheFileCache()
    {
        // The ux=2 query marks a versioned address. The second round comes from the file cache, so
        // /data/config.txt is hit once; _hits keys on AbsolutePath, which excludes the query.
        string address = _url + "data/config.txt?ux=2";
        for (int i = 0; i < 2; i++)
        {
            var request = Storage.External.DownloadData<byte[]>(address);
            request.Start();
            RunUntil(() => request.Finished);
            Assert.Equal("speed=3", Encoding.UTF8.GetString(request.TypedData));
        }
        Assert.Equal(1, _hits["/data/config.txt"]);
        Assert.True(Storage.IsInFileCache(address));
    }

    [Fact]
    public void LocalResourceLoadsFromTheResourcesFolder()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(_resourceFile));
        File.WriteAllText(_resourceFile, "hello");

        var request = Storage.External.LoadLocal<TextAsset>("resources://ResourceSystemTests/greeting");
        request.Start();
        RunUntil(() => request.Finished);

        Assert.Equal("hello", request.TypedData.text);
    }

    [Fact]
    public void LocalResourceLoadsAgainWhenAskedForFromTheFirstLoadsHandler()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(_resourceFile));
        File.WriteAllText(_resourceFile, "hello");

        IAsyncRequest again = null;
        var first = Storage.External.LoadLocal<TextAsset>("resources://ResourceSystemTests/greeting");
        // A second load of the same resource is started from inside the first load's Finished
        // handler and must still complete; RunUntil waits for that second request.
        first.AddStateChangedHandler(r =>
        {
            again = Storage.External.LoadLocal<TextAsset>("resources://ResourceSystemTests/greeting");
            again.Start();
        }, AsyncRequestState.Finished);
        first.Start();
        RunUntil(() => again != null && again.Finished);

        Assert.Equal("hello", ((TextAsset)again.Data).text);
    }

    [Fact]
    public void InitializeSystemGetsItsAssetsFromTheStorage()
    {
        ObjectLoadedEventArgs<TextAsset> loaded = null;
        var initializer = new RecordingInitializer();
        // The provider loads panel through the storage for _referrer. The initializer receives the
        // TextAsset, and the callback reports success.
        new InitializeSystem(new StorageAssetProvider(_referrer), 10).Initialize("panel", initializer, args => loaded = args);
        RunUntil(() => loaded != null);

        Assert.True(loaded.Success);
        Assert.Equal("panel text", initializer.Initialized.text);
    }

    [Fact]
    public void InitializeSystemGoesOnAfterACallbackThrows()
    {
        var system = new InitializeSystem(new StorageAssetProvider(_referrer), 10);
        var thrown = false;
        // The first callback throws. A second Initialize on the same system must still complete,
        // so one failing callback does not stall later requests.
        system.Initialize<TextAsset>("panel", new RecordingInitializer(), args => { thrown = true; throw new InvalidOperationException("callback"); });
        RunUntil(() => thrown);

        ObjectLoadedEventArgs<TextAsset> loaded = null;
        system.Initialize("panel", new RecordingInitializer(), args => loaded = args);
        RunUntil(() => loaded != null);

        Assert.True(loaded.Success);
    }

    [Fact]
    public void InstantiateSystemCopiesTheStoragePrefabAndHandsReleasedCopiesOutAgain()
    {
        var made = new List<GameObject>();
        var initializer = new CountingInitializer();
        var system = new InstantiateSystem(new StorageAssetProvider(_referrer), 10);
        // The pool starts empty. Two Instantiate calls give two distinct clones named
        // crate(Clone). Release deactivates the first, and the third call hands that same object
        // out again, reactivated. The initializer runs on all three hand-outs, reuse included.
        system.CreatePool(new GameObjectRequest("crate"), 0, null);
        system.Instantiate("crate", initializer, args => made.Add(args.Object));
        system.Instantiate("crate", initializer, args => made.Add(args.Object));
        RunUntil(() => made.Count == 2);

        system.Release(made[0]);
        Assert.False(made[0].activeSelf);
        system.Instantiate("crate", initializer, args => made.Add(args.Object));
        RunUntil(() => made.Count == 3);

        Assert.Equal("crate(Clone)", made[1].name);
        Assert.NotSame(made[0], made[1]);
        Assert.Same(made[0], made[2]);
        Assert.True(made[2].activeSelf);
        Assert.Equal(3, initializer.Count);
    }

    [Fact]
    public void InstantiateSystemHandsOutTheObjectsItsPoolWasFilledWith()
    {
        var made = new List<GameObject>();
        List<GameObject> pooled = null;
        var system = new InstantiateSystem(new StorageAssetProvider(_referrer), 10);
        // The pool is filled with one crate up front, and its callback receives the pooled list.
        // The first Instantiate must hand out that very object rather than a new clone.
        system.CreatePool(new GameObjectRequest("crate"), 1, args => pooled = args.Object);
        RunUntil(() => pooled != null);
        system.Instantiate("crate", new CountingInitializer(), args => made.Add(args.Object));
        RunUntil(() => made.Count == 1);

        Assert.Same(pooled[0], made[0]);
    }

    [Fact]
    public void DownloadServiceTriesAFailedBundleOnceMoreAndThenReportsTheFailure()
    {
        bool? loaded = null;
        // The failing bundle is expected to be requested twice in all, one first try plus one
        // retry, before false is reported. The wait loop also pumps Dispatcher.Update itself on
        // each pass.
        PrideRen.Services.DownloadService.Instance.DownloadBundle(new Uri(_url + "bundles/nothing"), (success, www) => loaded = success, 1);
        RunUntil(() =>
        {
            PrideRen.Threading.Dispatcher.Current.Update();
            return loaded != null;
        });

        Assert.Equal((false, 2), (loaded.Value, _hits["/bundles/nothing"]));
    }

    [Fact]
    public void StreamingAssetsUriIsThePathInTheStreamingAssetsFolder()
    {
        string expected = "stream://" + Application.streamingAssetsPath + "/ui/star.png";

        Assert.Equal(expected, GARDETOR.ResourceSystem.Schemes.AssetUri.StreamingAssets(GARDETOR.ResourceSystem.Schemes.AssetPath.Parse("ui/star.png")).AsText());
        Assert.Equal(expected, AssetUri.StreamingAssets(AssetPath.Parse("ui/star.png")).AsText());
    }

    [Fact]
    public void ImageLoaderSetsTheBundlePictureAndKeepsItWhenTheNextCannotBeLoaded()
    {
        var texture = new GameObject("icon").AddComponent<UITexture>();
        // The first call shows star and sizes the widget to 64 by 32. A later call for a missing
        // asset leaves star in place. Cleanup clears the texture, after which star is released
        // from the cache.
        evbenia.ImageLoader.SetImage(texture, "star", true, true, new Vector2(64, 64), true);
        RunUntil(() => texture.mainTexture != null);
        Texture star = texture.mainTexture;

        evbenia.ImageLoader.SetImage(texture, "nothing", true, true, Vector2.zero);
        Engine.Run(5);

        Assert.Same(star, texture.mainTexture);
        Assert.Equal((64, 32), (texture.width, texture.height));
        evbenia.ImageLoader.Cleanup(texture);
        Assert.Null(texture.mainTexture);
        RunUntil(() => !Storage.AssetsCache.InCache("star"));
    }

    [Fact]
    public void MissingAssetFailsItsRequest()
    {
        // ghost is in the manifest but not in the ui zip, so its load fails with
        // AssetLoadingException. nothing is missing from the manifest itself, which gives
        // AssetInfoNotFoundException.
        var notInBundle = Storage.AssetsCache.LoadAsset<TextAsset>("ghost", _referrer);
        var notInManifest = Storage.AssetsCache.LoadAsset<TextAsset>("nothing", _referrer);
        notInBundle.Start();
        notInManifest.Start();
        RunUntil(() => notInBundle.Finished && notInManifest.Finished);

        Assert.IsType<AssetLoadingException>(notInBundle.Error);
        Assert.IsType<AssetInfoNotFoundException>(notInManifest.Error);
        Assert.False(Storage.AssetsCache.InCache("ghost"));
    }

    [Fact]
    public void MissingBundleIsRefused()
    {
        // For an unknown bundle, LoadBundle throws at call time instead of returning a failed
        // request.
        Assert.Throws<BundleInfoNotFoundException>(() => Storage.Bundles.LoadBundle("nothing"));
    }

    [Fact]
    public void BundleLargerThanTheFreeSpaceIsNotDownloaded()
    {
        // huge's declared size exceeds the free space, so the request fails before any HTTP
        // request; no hit is recorded.
        var request = Storage.Bundles.DownloadBundle("huge");
        request.Start();
        RunUntil(() => request.Finished);

        Assert.IsType<NotEnoughtSpaceException>(request.Error);
        Assert.False(_hits.ContainsKey("/bundles/huge"));
    }

    [Fact]
    public void FailedDownloadFailsTheRequestAndCachesNothing()
    {
        // lost is listed but never served, so every attempt gets 404. The server sees as many
        // requests as the default MaxLoadAttempts, and nothing is cached.
        var bundle = Storage.Bundles.DownloadBundle("lost");
        var data = Storage.External.DownloadData(_url + "data/missing.txt");
        bundle.Start();
        data.Start();
        RunUntil(() => bundle.Finished && data.Finished);

        Assert.IsType<WebException>(bundle.Error);
        Assert.IsType<ExternalResourceRequestException>(data.Error);
        Assert.False(Storage.IsBundleForAssetInCache("gone"));
        Assert.Equal(new ConnectionData().MaxLoadAttempts, _hits["/bundles/lost"]);
    }

    [Fact]
    public void DownloadThatReceivesNothingTimesOutAfterItsAttempts()
    {
        // /silent is never answered. With this ConnectionData the request makes two attempts and
        // fails with a TimeoutException as the inner error.
        var provider = new RemoteDataProvider(new ConnectionData(1, 2, 20, 100), new TrafficController());
        var request = provider.DownloadData(_url + "silent");
        request.Start();
        RunUntil(() => request.Finished);

        Assert.IsType<TimeoutException>(request.Error.InnerException);
        Assert.Equal(2, _hits["/silent"]);
    }

    [Fact]
    public void StorageShutsDownBeforeItsFirstFrame()
    {
        // Shutdown, Init and Shutdown again all run before any frame step. Storage must still end
        // up null even though the second storage never saw an update.
        RSHelper.Shutdown();
        RSHelper.Init(Path.Combine(Engine.DataPath, "FileCache"), _url + "bundles");
        RSHelper.Shutdown();
        Engine.Step();

        Assert.Null(RSHelper.Storage);
    }

    [Fact]
    public void BinaryFormatterManifestSerializerRoundTrips()
    {
        var serializer = new BinaryFormatterManifestSerializer();
        // A round trip through the binary serializer keeps both the bundle lookup and the scene
        // lookup, which ignores case in "ARENA".
        var copy = serializer.Deserialize(serializer.Serialize(Storage.Manifest));

        Assert.Equal("ui", copy.GetBundleByAssetName("panel").Name);
        Assert.Equal(new[] { "star" }, copy.GetSceneInfo("ARENA").Dependencies);
    }

    private static void RunUntil(Func<bool> done)
    {
        // Steps at most 2000 frames with 2 ms sleeps, so at least about 4 s, which gives the
        // listener thread time to answer. The test fails with "timed out" if done is still false.
        for (int i = 0; i < 2000 && !done(); i++)
        {
            Engine.Step();
            Thread.Sleep(2);
        }
        Assert.True(done(), "timed out");
    }

    private static string[] Sorted(List<string> names)
    {
        names.Sort(StringComparer.Ordinal);
        return names.ToArray();
    }

    private BundleInfo AddBundle(AssetBundleManifest manifest, string name, byte[] zip, params string[] assets)
    {
        // Size is the zip length, or 0 without a zip; callers overwrite it for huge and lost. Only
        // bundles given a zip are served.
        var bundle = new BundleInfo { Name = name, Ux = 1, Size = zip == null ? 0 : zip.Length };
        bundle.AssetInfos.AddRange(assets);
        manifest.BundleInfos.Add(name, bundle);
        if (zip != null)
        {
            _served["/bundles/" + name] = zip;
        }
        return bundle;
    }

    private static void AddAsset(AssetBundleManifest manifest, string name, params string[] dependencies)
    {
        var asset = new AssetInfo { Name = name, GameAssetTypeTag = "test" };
        asset.Dependencies.AddRange(dependencies);
        manifest.AssetInfos.Add(name, asset);
    }

    private void Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                // GetContext throws HttpListenerException once the listener is closed, and that
                // ends the loop.
                context = _listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            string path = context.Request.Url.AbsolutePath;
            byte[] body;
            lock (_hits)
            {
                // Each request is counted before a reply is chosen, so /silent and 404 paths also
                // show up in _hits.
                _hits[path] = _hits.TryGetValue(path, out var hits) ? hits + 1 : 1;
            }
            if (path == "/silent")
            {
                // /silent is counted but neither answered nor closed, so the client receives no
                // response at all.
                continue;
            }
            if (_served.TryGetValue(path, out body))
            {
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            else
            {
                // Unknown paths get status 404 with an empty body.
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }
    }

    /// <summary>
    /// Counts Initialize calls, showing the initializer runs on every hand-out, pooled copies
    /// included.
    /// </summary>
    private class CountingInitializer : IGameObjectInitializer
    {
        public int Count;

        public void Initialize(GameObject gameObject)
        {
            Count++;
        }
    }

    /// <summary>
    /// Keeps the last asset passed in, so a test can check what InitializeSystem delivered.
    /// </summary>
    private class RecordingInitializer : IAssetInitializer<TextAsset>
    {
        public TextAsset Initialized;

        public void Initialize(TextAsset asset)
        {
            Initialized = asset;
        }
    }
}
