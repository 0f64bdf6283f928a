/*
 * Two predictions count as equal when their LineId values match, so LINQ Distinct keeps one
 * prediction per line. A null on either side never equals anything, and a null prediction hashes
 * to zero.
 */
using System.Collections.Generic;
using NextTube.Common.Models.Tfl;

namespace NextTube.Common.Comparers
{
    public class PredictionLineComparer : IEqualityComparer<Prediction>
    {
        public bool Equals(Prediction x, Prediction y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            return x.LineId == y.LineId;
        }

        public int GetHashCode(Prediction obj)
        {
            if (obj != null)
            {
                return obj.LineId.GetHashCode();
            }
            
            return 0;
        }
    }
}
