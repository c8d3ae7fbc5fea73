namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// Edge bits combine. Every composite is the OR of its edges: TopLeft is 0x03 and
    /// TopLeftBottomRight is 0x0F. All 15 non-empty combinations have a name.
    /// </summary>
    public enum ICellStyle
    {
        None = 0,//无位置样式
        Top = 0x01,//top边位置
        Left = 0x02,//Left边位置
        Right = 0x04,//Right边位置
        bottom = 0x08,//bottom边位置
        TopLeft = Top | Left,//top->left边位置
        TopBottom = Top | bottom,//top->bottom边位置位置
        TopRight = Top | Right,//top->right边位置位置
        LeftBottom = Left | bottom,//Left->bottom边位置
        LeftRight = Left | Right,//Left->right边位置
        BottomRight = bottom | Right,//bottom->right边位置
        TopLeftBottom = Top | Left | bottom,//top->Left->bottom边位置
        TopLeftRight = Top | Left | Right,//top->Left->Right边位置
        TopBottomRgiht = Top | bottom | Right,//top->bottom->Right边位置
        LeftBottomRight = Left | bottom | Right,//Left->bottom->Right边位置
        TopLeftBottomRight = Top | bottom | Left | Right//上下左右边位置
    }
}
