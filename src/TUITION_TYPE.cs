// Field 0 of tuitiontxt; the code reads it and tells no kind apart.
public enum TUITION_TYPE
{
}
