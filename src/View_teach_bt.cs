/// <summary>
/// 按钮引导: the tutorial overlay that points at a button.
/// </summary>
public class View_teach_bt : View_teach
{
    private static View_teach_bt _instance;

    public new static View_teach_bt Instance
    {
        get { return _instance; }
    }

    protected override void Awake()
    {
        _instance = this;
        Init();
    }
}
