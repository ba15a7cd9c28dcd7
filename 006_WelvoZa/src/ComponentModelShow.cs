/*
 * Plain data holder grouping a component model with its config, a count, a title model and
 * per-cell offsets.
 */
using System.Collections.Generic;
using UnityEngine;
using WelvoZa;

public class ComponentModelShow
{
   public ComponentModel componentModel;
   public CompConfigBean configBean;
   public int count;
   public ComponentModel labelTitle;
   public List<Vector2> CellViewOffset;
}
