/*
 * Enums for the Clipper polygon library: the boolean operation, the subject or clip role, the fill
 * rule, and the join and end styles used for offsetting.
 */
namespace Water2D_ClipperLib {
	internal enum Direction { dRightToLeft, dLeftToRight };
	internal enum EdgeSide { esLeft, esRight };
	public enum ClipType {
		ctIntersection,
		ctUnion,
		ctDifference,
		ctXor
	};
	public enum PolyType {
		ptSubject,
		ptClip
	};
	public enum PolyFillType {
		pftEvenOdd,
		pftNonZero,
		pftPositive,
		pftNegative
	}
	public enum JoinType {
		jtSquare,
		jtRound,
		jtMiter,
	}
	public enum EndType {
		etClosedPolygon,
		etClosedLine,
		etOpenButt,
		etOpenSquare,
		etOpenRound
	};
}
