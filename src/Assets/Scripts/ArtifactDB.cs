/*
 * Returns every artifact id as a hard-coded list, rebuilt on each call.
 */
using System.Collections.Generic;

public partial class ArtifactDB{
    //전체 유물 목록을 받아오는 메서드
    public static List<int> GetArtifactIdList(){
        // Each call builds a new list, so callers may modify it freely; ids keep this written
        // order, which is not sorted.
        return new List<int>(){
            80, 90, 94, 100, 103, 105,
            101, 102, 110, 112, 115, 116, 119, 120, 134, 135, 136,
            121, 126, 141, 150, 151, 155,
            190, 191, 192, 193,
            122, 160, 162, 200, 209, 211, 210,
            123, 172, 500,
            124, 181, 182, 300, 501, 220, 550, 551, 600,
            250
        };
    }
}
