// Imported by GesturesRecognizer; it holds no types.
namespace PrideRen.EventModel.Abstract
{
}
