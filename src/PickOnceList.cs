/// <summary>
/// After init, hands out the numbers 0 to count-1 in shuffled order, then wraps and repeats the
/// same order: count 3 shuffled to 2,0,1 yields 2,0,1,2,0…
/// </summary>
public class PickOnceList
{
    private int[] m_data;
    private int m_index;

    public void init(int count)
    {
        this.m_data = new int[count];
        for (int i = 0; i < count; i++)
        {
            this.m_data[i] = i;
        }
        RandFuncs.Shuffle(this.m_data);
    }

    public int getRandom()
    {
        if (this.m_index > (this.m_data.Length - 1))
        {
            this.m_index = 0;
        }
        return this.m_data[this.m_index++];
    }

   
}
