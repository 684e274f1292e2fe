/// <summary>
/// Game-wide enums for visual themes, how a skin is obtained, skin body shapes, skin identifiers
/// and tween kinds, each with explicit values starting at zero.
/// </summary>
public enum GameTheme
{
    Base = 0,
    Christmas = 1,
    Orange = 2,
    LightBlue = 3,
    DarkBlue = 4
}

public enum SkinGetWay
{
    defult = 0,
    coin = 1,
    share = 2
}

public enum SkinKind
{
    Same = 0,
    HeadBigger = 1,
    HeadBodySame = 2,
    HeadBiggerAndTail = 3
}

/// <summary>
/// Contiguous values from 0 to 52, giving 53 skin identifiers in all.
/// </summary>
public enum SkinType
{
    MRPF = 0,
    MF = 1,
    CY = 2,
    JX = 3,
    TS = 4,
    XAX = 5,
    X = 6,
    XK = 7,
    WLN = 8,
    TZ = 9,
    DYM = 10,
    CNM = 11,
    BQL = 12,
    SD = 13,
    XM = 14,
    TDX = 15,
    QSM = 16,
    QE = 17,
    XJ = 18,
    XNJ = 19,
    DGCR = 20,
    NG = 21,
    CM = 22,
    XR = 23,
    PKQ = 24,
    ZCM = 25,
    DHJ = 26,
    SZ = 27,
    BKB = 28,
    LM = 29,
    JQM = 30,
    SDML = 31,
    HWS = 32,
    BB_8 = 33,
    PPX = 34,
    GZ = 35,
    XBX = 36,
    JLQ = 37,
    SDX = 38,
    GTX = 39,
    MGDZ = 40,
    BFX = 41,
    CDR = 42,
    MLA = 43,
    ZZX = 44,
    CR = 45,
    YYT1 = 46,
    YYT2 = 47,
    LPH = 48,
    SDLR = 49,
    SDS = 50,
    XQC = 51,
    XREN = 52
}

/// <summary>
/// Tween operations: absolute or additive moves and rotations, and an absolute scale.
/// </summary>
public enum mITweenType
{
    MoveTo = 0,
    MoveAdd = 1,
    ScaleTo = 2,
    RotateTo = 3,
    RotateAdd = 4
}
