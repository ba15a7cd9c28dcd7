/// <summary>
/// 场景名称: 值名即场景名 (ISceneManager 以 ToString() 加载)
/// </summary>
public enum SceneName
{
    SplashScene,
    LaunchScene,
    MainScene,
    MovieScene,
}
