/*
 * Turns a sequence of TfL prediction models into a single LiveStation result.
 */
using NextTube.Common.Models.CustomApi;
using NextTube.Common.Models.Tfl;
using System.Collections.Generic;

namespace NextTube.Common.Interfaces
{
    public interface IDepartureConverter
    {
        LiveStation Convert(IEnumerable<Prediction> tflPredictions);
    }
}
