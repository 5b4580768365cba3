/*
 * Gives the partial ArtifactDB class a public parameterless constructor whose body does nothing.
 */
using UnityEngine;

public partial class ArtifactDB
{
    public ArtifactDB()
    {
    }
}
