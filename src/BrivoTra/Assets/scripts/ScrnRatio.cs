// Screen aspect: 3:2 (960x640) or 5:3.
public enum ScrnRatio {
    H3V2,
    H5V3
}
