// Stand-in for UnityEngine.Matrix4x4 (Unity engine): TRS and the inverse point mapping GUI taps need.

namespace UnityEngine
{
    /// <summary>
    /// Only the affine 3x4 part is stored. A default value with no array acts as the identity,
    /// whereas a default Unity Matrix4x4 is all zeros.
    /// </summary>
    public struct Matrix4x4
    {
        // Row-major 3x4 affine part: rows of rotation*scale, last column translation.
        float[] m;

        float M(int r, int c) => m == null ? (r == c ? 1 : 0) : m[r * 4 + c];

        public static Matrix4x4 identity => new Matrix4x4();

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 cx = q * new Vector3(s.x, 0, 0), cy = q * new Vector3(0, s.y, 0), cz = q * new Vector3(0, 0, s.z);
            return new Matrix4x4 { m = new[] { cx.x, cy.x, cz.x, pos.x, cx.y, cy.y, cz.y, pos.y, cx.z, cy.z, cz.z, pos.z } };
        }

        public Vector3 MultiplyPoint3x4(Vector3 p) => new Vector3(
            M(0, 0) * p.x + M(0, 1) * p.y + M(0, 2) * p.z + M(0, 3),
            M(1, 0) * p.x + M(1, 1) * p.y + M(1, 2) * p.z + M(1, 3),
            M(2, 0) * p.x + M(2, 1) * p.y + M(2, 2) * p.z + M(2, 3));

        public Matrix4x4 inverse
        {
            get
            {
                float a = M(0, 0), b = M(0, 1), c = M(0, 2), d = M(1, 0), e = M(1, 1), f = M(1, 2), g = M(2, 0), h = M(2, 1), i = M(2, 2);
                float det = a * (e * i - f * h) - b * (d * i - f * g) + c * (d * h - e * g);
                float[] r = {
                    (e * i - f * h) / det, (c * h - b * i) / det, (b * f - c * e) / det, 0,
                    (f * g - d * i) / det, (a * i - c * g) / det, (c * d - a * f) / det, 0,
                    (d * h - e * g) / det, (b * g - a * h) / det, (a * e - b * d) / det, 0 };
                var inv = new Matrix4x4 { m = r };
                Vector3 t = inv.MultiplyPoint3x4(new Vector3(M(0, 3), M(1, 3), M(2, 3)));
                r[3] = -t.x; r[7] = -t.y; r[11] = -t.z;
                return inv;
            }
        }
    }
}
