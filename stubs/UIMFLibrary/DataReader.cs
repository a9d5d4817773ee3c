// Stand-in for UIMFLibrary, which reads ion-mobility UIMF files and is not served here. Only the
// type that 001_part holds in its handles.
namespace UIMFLibrary
{
    public class DataReader { }
}
