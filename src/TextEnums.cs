/// <summary>
/// Who speaks a text line.
/// </summary>
public enum SelectCharacter {
	None,
	Player,
}

/// <summary>
/// What kind of moment a text line belongs to.
/// </summary>
public enum SelectSituation {
	Normal,
	Event,
}
