/*
 * Reorders, in place, the list of work records given to the constructor according to the program's
 * order mode, after first merging duplicate drill records found at the same position and face. The
 * position modes bubble-sort only adjacent pairs of drill records (CodOp wkDrill) by X or Y. A
 * serpentine pass then reverses the direction of each near-equal column or row, so the path
 * continues from where the previous one ended. The by-code mode builds face and code tables from
 * the program info, groups records by face rows and, inside each face block, by the configured
 * code priority, and orders each code block by X, optionally pulling together records with equal
 * T[0] and T[1]. When a face 0 range is given, the position modes sort it separately from the
 * records that follow it.
 */
using System;
using System.Collections.Generic;

namespace RalneVo.Elaborator.v2
{
    class Arrangement
    {
        /// <summary>
        /// Orders records lexicographically by S, then S1, S2, S3 and S4; for example S=2,S1=1
        /// comes after S=1,S1=9, and only records equal on all five fields compare as 0.
        /// </summary>
        class CompareSequence : IComparer<RecMxPezzoOut>
        {
            public int Compare(RecMxPezzoOut x, RecMxPezzoOut y)
            {
                if (x.S > y.S)
                    return (1);
                if (x.S < y.S)
                    return (-1);

                if (x.S1 > y.S1)
                    return (1);
                if (x.S1 < y.S1)
                    return (-1);

                if (x.S2 > y.S2)
                    return (1);
                if (x.S2 < y.S2)
                    return (-1);
                if (x.S3 > y.S3)
                    return (1);
                if (x.S3 < y.S3)
                    return (-1);

                if (x.S4 > y.S4)
                    return (1);
                if (x.S4 < y.S4)
                    return (-1);

                return (0);
            }
        }

        const short MAXROWMXFACCE = 129;	//Si arriva a 129 in are speciali
        const short MAXCOLMXFACCE = 6;	//6 colonne per le 6 facce
        /// <summary>
        /// Tolerance within which consecutive drills count as one column (after an X sort) or one
        /// row (after a Y sort) for the serpentine pass; for example X 100.0 and 104.9 share a
        /// column, while 100.0 and 105.0 do not.
        /// </summary>
        const double DELTA_POS_FOR_GRECA = 5.0;

        const short MAXROWMXORDINAMENTI = 7;  //Numero colonne di MxOrdinamenti (6 codop diversi + gruppo codop non catalogati alla fine)

        /// <summary>
        /// One row of the code order table: CodOp lists up to seven operation codes in priority
        /// order, OptimzeCU enables the pass that groups records by T[0] and T[1], and XDirection
        /// is the X order used inside each code block.
        /// </summary>
        class StructRecordOrder
        {
            public short[] CodOp;
            public bool OptimzeCU;
            public OrderMode XDirection;

            public StructRecordOrder()
            {
                // Seven slots, matching MAXROWMXORDINAMENTI and the seven code columns read from
                // mxCodeOrder.
                CodOp = new short[7];
                OptimzeCU = false;
                XDirection = OrderMode.XIncreasing;
            }
        }

        /// <summary>
        /// Face rows for by-code ordering: rows 0 to 5 come from the program's side order (with
        /// mirror swaps), row 6 lists faces 1 to 6, and each later row holds only its own index in
        /// column 0; cells never written stay 0, so they match records on face 0.
        /// </summary>
        private short[,] _mxSideInfo = new short[MAXROWMXFACCE, MAXCOLMXFACCE];

        /// <summary>
        /// Code order rows indexed by face row, capped at 6; they are filled by
        /// SetMxSideAndMxCodOpInfo before any read.
        /// </summary>
        StructRecordOrder[] _mxCodOpInfo = new StructRecordOrder[MAXROWMXORDINAMENTI];

        List<RecMxPezzoOut> _mxPezzoOut;
        ProgramInfo _pgmInfo;

        public Arrangement(List<RecMxPezzoOut> mxPezzoOut,
            ProgramInfo pgmInfo
            )
        {
            // The list is kept by reference, so the merging, removals and reordering done by
            // Arrange are seen by the caller.
            _mxPezzoOut = mxPezzoOut;
            _pgmInfo = pgmInfo;
        }

        /// <summary>
        /// nIndexStartFace0 and nIndexEndFace0 are inclusive bounds of the face 0 records and are
        /// read only when bFoundFace0 is true.
        /// </summary>
        public void Arrange(bool bFoundFace0, int nIndexStartFace0, int nIndexEndFace0)
        {
            // Records after the face 0 range, or the whole list when there is none, form the
            // second range; for example a face 0 range 0..4 makes this 5.
            int nIndexAfterFace0 = (bFoundFace0 ? nIndexEndFace0 + 1 : 0);

            // Merging runs before ordering in every mode, NoOrder included, so it can shrink the
            // list; each Count read below is taken after it.
            UnifyWorks();

            switch ((OrderMode)_pgmInfo.orderMode)
            {
                case OrderMode.NoOrder:
                    break;
                case OrderMode.XIncreasing:
                    if (bFoundFace0)
                        ArrangeXIncreasing(nIndexStartFace0, nIndexEndFace0);
                    // Count - 1 makes the range inclusive; an empty list gives -1, so no pass
                    // runs.
                    ArrangeXIncreasing(nIndexAfterFace0, _mxPezzoOut.Count - 1);
                    break;
                case OrderMode.XDecreasing:
                    if (bFoundFace0)
                        ArrangeXDecreasing(nIndexStartFace0, nIndexEndFace0);
                    ArrangeXDecreasing(nIndexAfterFace0, _mxPezzoOut.Count - 1);
                    break;
                case OrderMode.ByCodop:
                    // By-code ordering starts after the face 0 range and leaves that range as it
                    // is.
                    ArrangeByCodop(nIndexAfterFace0);
                    break;
                case OrderMode.BySequence:
                    // Sorts the whole list, face 0 range included.
                    ArrangeSequence();
                    break;
                case OrderMode.YIncreasing:
                    if (bFoundFace0)
                        ArrangeYIncreasing(nIndexStartFace0, nIndexEndFace0);
                    ArrangeYIncreasing(nIndexAfterFace0, _mxPezzoOut.Count - 1);
                    break;
                case OrderMode.YDecreasing:
                    if (bFoundFace0)
                        ArrangeYDecreasing(nIndexStartFace0, nIndexEndFace0);
                    ArrangeYDecreasing(nIndexAfterFace0, _mxPezzoOut.Count - 1);
                    break;
                case OrderMode.ShortestPath:
                    if (bFoundFace0)
                        ArrangeShortestPath(nIndexStartFace0, nIndexEndFace0);
                    ArrangeShortestPath(nIndexAfterFace0, _mxPezzoOut.Count - 1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// For each drill record (or CodOp 85), every other record (by Equals) with the same CodOp
        /// and face, at a position within IsSamePosition's tolerances, is merged into it: its T[1]
        /// to T[5] values are ORed into the first record and it is marked 9999. A marked record no
        /// longer matches the outer test, so it is never merged again. For example, T[2]=1 on one
        /// record and T[3]=1 on its duplicate leave T[2] and T[3] set on the kept record.
        /// </summary>
        private void UnifyWorks()
        {
            foreach (RecMxPezzoOut item1 in _mxPezzoOut)
            {
                if (item1.CodOp == (short)enOptimizeOrderWork.wkDrill || item1.CodOp == 85)
                {
                    foreach (RecMxPezzoOut item2 in _mxPezzoOut)
                    {
                        if (item2.CodOp == item1.CodOp && !item2.Equals(item1) &&
                            IsSamePosition(item1, item2) && item1.Faccia == item2.Faccia)
                        {
                            for (int i = 1; i < 6; i++)
                            {
                                item1.T[i] |= item2.T[i];
                            }
                            item2.CodOp = 9999;
                        }
                    }
                }
            }
            // Removal runs backwards, so each RemoveAt leaves the indices still to visit
            // unchanged.
            for (int i = _mxPezzoOut.Count - 1; i >= 0; i--)
            {
                if (_mxPezzoOut[i].CodOp == 9999)
                    _mxPezzoOut.RemoveAt(i);
            }
        }

        /// <summary>
        /// Two records share a position when qX, qY, qZ, qRe, qRu and qLav each differ by less than
        /// 0.25, vRe, vRu and vLav by less than 0.1 and gDouble9 by less than 0.001, and Orig is
        /// equal; for example qX 10.0 and 10.2 match, while 10.0 and 10.3 do not.
        /// </summary>
        private bool IsSamePosition(RecMxPezzoOut item1, RecMxPezzoOut item2)
        {
            return ((Math.Abs(item1.qX - item2.qX) < 0.25) &&
                (Math.Abs(item1.qY - item2.qY) < 0.25) &&
                (Math.Abs(item1.qZ - item2.qZ) < 0.25) &&
                (Math.Abs(item1.qRe - item2.qRe) < 0.25) &&
                (Math.Abs(item1.qRu - item2.qRu) < 0.25) &&
                (Math.Abs(item1.qLav - item2.qLav) < 0.25) &&
                (Math.Abs(item1.vRe - item2.vRe) < 0.1) &&
                (Math.Abs(item1.vRu - item2.vRu) < 0.1) &&
                (Math.Abs(item1.vLav - item2.vLav) < 0.1) &&
                (Math.Abs(item1.gDouble9 - item2.gDouble9) < 0.001)
                && item1.Orig == item2.Orig
                );
        }

        private void ArrangeXIncreasing(int nIndexStart, int nIndexEnd)
        {
            ArrangeX(nIndexStart, nIndexEnd, OrderMode.XIncreasing);
        }
        private void ArrangeXDecreasing(int nIndexStart, int nIndexEnd)
        {
            ArrangeX(nIndexStart, nIndexEnd, OrderMode.XDecreasing);
        }
        private void ArrangeYIncreasing(int nIndexStart, int nIndexEnd)
        {
            ArrangeY(nIndexStart, nIndexEnd, OrderMode.YIncreasing);
        }
        private void ArrangeYDecreasing(int nIndexStart, int nIndexEnd)
        {
            ArrangeY(nIndexStart, nIndexEnd, OrderMode.YDecreasing);
        }

        /// <summary>
        /// Tries X-ascending, then Y-ascending order on the same range and measures each with
        /// CalculateEntirePath; the X order is rebuilt only when it is strictly shorter, so on a
        /// tie the Y order stays. Each sort includes its serpentine pass, so the lengths measured
        /// are those of the final orders.
        /// </summary>
        private void ArrangeShortestPath(int nIndexStart, int nIndexEnd)
        {
            ArrangeX(nIndexStart, nIndexEnd, OrderMode.XIncreasing);
            double dPathLength = CalculateEntirePath(nIndexStart, nIndexEnd);
            ArrangeY(nIndexStart, nIndexEnd, OrderMode.YIncreasing);
            double dAlternativePathLength = CalculateEntirePath(nIndexStart, nIndexEnd);
            if (dPathLength < dAlternativePathLength)
                ArrangeX(nIndexStart, nIndexEnd, OrderMode.XIncreasing);
        }

        /// <summary>
        /// Sums straight XY distances between consecutive records in [start, stop] when both are
        /// drills; a pair with any non-drill adds nothing. For example, drills at (0,0), (3,4) and
        /// (3,10) give 5 + 6 = 11.
        /// </summary>
        private double CalculateEntirePath(int start, int stop)
        {
            RecMxPezzoOut item1 = null;
            RecMxPezzoOut item2 = null;
            double dPathLength = 0.0;

            for (int j = start; j < stop; j++)
            {
                item1 = _mxPezzoOut[j];
                item2 = _mxPezzoOut[j + 1];
                if (item1.CodOp == (short)enOptimizeOrderWork.wkDrill &&
                    item2.CodOp == (short)enOptimizeOrderWork.wkDrill)
                {
                    dPathLength += Math.Sqrt(Math.Pow(item1.qX - item2.qX, 2.0) + Math.Pow(item1.qY - item2.qY, 2.0));
                }
            }
            return (dPathLength);
        }

        /// <summary>
        /// Bubble sort over [start, stop] that swaps only adjacent pairs of drills, so a non-drill
        /// record never moves and drills are sorted only within runs between non-drills. Passes
        /// repeat until one makes no swap.
        /// </summary>
        private void ArrangeX(int start, int stop, OrderMode mode)
        {
            bool swap;
            RecMxPezzoOut item1 = null;
            RecMxPezzoOut item2 = null;
            int j;

            do
            {
                swap = false;
                for (j = start; j < stop; j++)
                {
                    item1 = _mxPezzoOut[j];
                    item2 = _mxPezzoOut[j + 1];
                    if (item1.CodOp == (short)enOptimizeOrderWork.wkDrill &&
                        item2.CodOp == (short)enOptimizeOrderWork.wkDrill)
                    {
                        if (mode == OrderMode.XIncreasing)
                        {
                            if (item1.qX > item2.qX)
                            {
                                SwapItem(j, j + 1);
                                swap = true;
                            }
                        }
                        else
                        {
                            if (item1.qX < item2.qX)
                            {
                                SwapItem(j, j + 1);
                                swap = true;
                            }
                        }
                    }
                }
            }
            // do
            while (swap);

            // After the loop j equals stop (or start when the range is empty), so the serpentine
            // pass, which reorders by Y each run of drills with X within DELTA_POS_FOR_GRECA,
            // covers the same range.
            ArrangeYGreca(start, j);
        }

        /// <summary>
        /// Same bubble sort as ArrangeX but on qY; the pass that follows reorders each near-equal Y
        /// row by X.
        /// </summary>
        private void ArrangeY(int start, int stop, OrderMode mode)
        {
            bool swap;
            RecMxPezzoOut item1 = null;
            RecMxPezzoOut item2 = null;
            int j;

            do
            {
                swap = false;
                for (j = start; j < stop; j++)
                {
                    item1 = _mxPezzoOut[j];
                    item2 = _mxPezzoOut[j + 1];
                    if (item1.CodOp == (short)enOptimizeOrderWork.wkDrill &&
                        item2.CodOp == (short)enOptimizeOrderWork.wkDrill)
                    {
                        if (mode == OrderMode.YIncreasing)
                        {
                            if (item1.qY > item2.qY)
                            {
                                SwapItem(j, j + 1);
                                swap = true;
                            }
                        }
                        else
                        {
                            if (item1.qY < item2.qY)
                            {
                                SwapItem(j, j + 1);
                                swap = true;
                            }
                        }
                    }
                }
            } // do
            while (swap);

            ArrangeXGreca(start, j);

        }

        /// <summary>
        /// Serpentine pass after an X sort. Each run starting at ii whose following records stay
        /// within DELTA_POS_FOR_GRECA of its first X is a column. The column is ordered by Y
        /// ascending when the previous Y (held in PrecQX) is nearer the column's lowest Y, and
        /// descending otherwise. PrecQX starts at -3000, so the first column normally goes
        /// ascending. Example: with a last Y of 50 and a next column spanning Y 10 to 60,
        /// |50-10|=40 &gt; |50-60|=10, so the column runs descending from 60.
        /// </summary>
        private void ArrangeYGreca(int start, int end)
        {
            int ii, gg, k;
            double PrecQX = -3000.0, succPosYMax = 0.0, succPosYMin = 0.0;

            for (ii = start; ii < end; ii++)
            {
                if ((Math.Abs(_mxPezzoOut[ii].qX - _mxPezzoOut[ii + 1].qX) < DELTA_POS_FOR_GRECA) && (_mxPezzoOut[ii].CodOp == (short)enOptimizeOrderWork.wkDrill) && (_mxPezzoOut[ii + 1].CodOp == (short)enOptimizeOrderWork.wkDrill))
                {
                    // Finds the lowest and highest Y of the column that starts at ii.
                    DeterminaLavorazioniLimiteYaPariX(ii, end, ref succPosYMin, ref succPosYMax);
                    if (Math.Abs(PrecQX - succPosYMin) < Math.Abs(PrecQX - succPosYMax))
                    {
                        OrdinaBattuteStessaX_YByOrderMode(ii, end, OrderMode.XIncreasing);
                    }
                    else
                    {
                        OrdinaBattuteStessaX_YByOrderMode(ii, end, OrderMode.XDecreasing);
                    }
                    // Membership is measured from the column's first record k; ii is moved to the
                    // record before the column's last, so the loop's ii++ lands on the last one,
                    // whose qY becomes PrecQX in the else branch when the next record lies outside
                    // the tolerance.
                    k = ii;
                    for (gg = ii; gg < end; gg++)
                    {
                        if (Math.Abs(_mxPezzoOut[k].qX - _mxPezzoOut[gg + 1].qX) < DELTA_POS_FOR_GRECA)
                        {
                            ii = gg;
                        }
                        else
                            break;
                    }
                }
                else
                {
                    // Remembers the Y where the path left off, used to choose the next column's
                    // direction.
                    PrecQX = _mxPezzoOut[ii].qY;
                }
            }

        }

        /// <summary>
        /// Mirror of ArrangeYGreca after a Y sort: rows of drills within DELTA_POS_FOR_GRECA of the
        /// first record's Y are ordered by X ascending when PrecQY, which holds the previous qX, is
        /// nearer the row's lowest X, and descending otherwise.
        /// </summary>
        private void ArrangeXGreca(int start, int end)
        {
            int ii, gg, k;
            double PrecQY = -3000.0, succPosXMax = 0.0, succPosXMin = 0.0;

            for (ii = start; ii < end; ii++)
            {
                if ((Math.Abs(_mxPezzoOut[ii].qY - _mxPezzoOut[ii + 1].qY) < DELTA_POS_FOR_GRECA) && (_mxPezzoOut[ii].CodOp == (short)enOptimizeOrderWork.wkDrill) && (_mxPezzoOut[ii + 1].CodOp == (short)enOptimizeOrderWork.wkDrill))
                {
                    DeterminaLavorazioniLimiteXaPariY(ii, end, ref succPosXMin, ref succPosXMax);
                    if (Math.Abs(PrecQY - succPosXMin) < Math.Abs(PrecQY - succPosXMax))
                    {
                        OrdinaBattuteStessaY_XByOrderMode(ii, end, OrderMode.YIncreasing);
                    }
                    else
                    {
                        OrdinaBattuteStessaY_XByOrderMode(ii, end, OrderMode.YDecreasing);
                    }
                    // Skips ii to the end of the row, as in ArrangeYGreca.
                    k = ii;
                    for (gg = ii; gg < end; gg++)
                    {
                        if (Math.Abs(_mxPezzoOut[k].qY - _mxPezzoOut[gg + 1].qY) < DELTA_POS_FOR_GRECA)
                        {
                            ii = gg;
                        }
                        else
                            break;
                    }
                }
                else
                {
                    PrecQY = _mxPezzoOut[ii].qX;
                }
            }
        }

        /// <summary>
        /// Bubble-sorts by qY the run starting at start, ending each pass at the first adjacent
        /// pair that is not two drills within DELTA_POS_FOR_GRECA in X; XIncreasing here means Y
        /// ascending, and XDecreasing means Y descending.
        /// </summary>
        private void OrdinaBattuteStessaX_YByOrderMode(int start, int end, OrderMode mode)
        {
            bool swap;
            int j;
            RecMxPezzoOut item1 = null;
            RecMxPezzoOut item2 = null;

            do
            {
                swap = false;
                for (j = start; j < end; j++)
                {
                    item1 = _mxPezzoOut[j];
                    item2 = _mxPezzoOut[j + 1];
                    if ((Math.Abs(item1.qX - item2.qX) < DELTA_POS_FOR_GRECA) &&
                        item1.CodOp == (short)enOptimizeOrderWork.wkDrill &&
                        item2.CodOp == (short)enOptimizeOrderWork.wkDrill)
                    {
                        if (mode == OrderMode.XIncreasing)
                        {
                            if (item1.qY > item2.qY)
                            {
                                SwapItem(j, j + 1);
                                swap = true;
                            }
                        }
                        else
                        {
                            if (item1.qY < item2.qY)
                            {
                                SwapItem(j, j + 1);
                                swap = true;
                            }
                        }
                    }
                    else
                        break;
                }
            } // do
            while (swap);
        }

        /// <summary>
        /// The X-column version with axes swapped: YIncreasing means X ascending along a row of
        /// near-equal Y.
        /// </summary>
        private void OrdinaBattuteStessaY_XByOrderMode(int start, int end, OrderMode mode)
        {
            bool swap;
            int j;
            RecMxPezzoOut item1 = null;
            RecMxPezzoOut item2 = null;

            do
            {
                swap = false;
                for (j = start; j < end; j++)
                {
                    item1 = _mxPezzoOut[j];
                    item2 = _mxPezzoOut[j + 1];
                    if ((Math.Abs(item1.qY - item2.qY) < DELTA_POS_FOR_GRECA)
                        && item1.CodOp == (short)enOptimizeOrderWork.wkDrill &&
                        item2.CodOp == (short)enOptimizeOrderWork.wkDrill)
                    {
                        if (mode == OrderMode.YIncreasing)
                        {
                            if (item1.qX > item2.qX)
                            {
                                SwapItem(j, j + 1);
                                swap = true;
                            }
                        }
                        else
                        {
                            if (item1.qX < item2.qX)
                            {
                                SwapItem(j, j + 1);
                                swap = true;
                            }
                        }
                    }
                    else
                        break;
                }
            } // do
            while (swap);
        }

        /// <summary>
        /// Scans from start while each next record stays within DELTA_POS_FOR_GRECA of start's X
        /// and returns the lowest and highest Y seen; the 5000 and -5000 starting values are
        /// replaced by the first pair. Example: Y values 30, 5 and 50 in one column give 5 and 50.
        /// </summary>
        private void DeterminaLavorazioniLimiteYaPariX(int start, int end, ref double succPosYMin, ref double succPosYMax)
        {
            int ii;

            succPosYMin = 5000.0;
            succPosYMax = -5000.0;
            for (ii = start; ii < end; ii++)
            {
                if (Math.Abs(_mxPezzoOut[start].qX - _mxPezzoOut[ii + 1].qX) < DELTA_POS_FOR_GRECA)
                {
                    if (_mxPezzoOut[ii].qY < succPosYMin) succPosYMin = _mxPezzoOut[ii].qY;
                    if (_mxPezzoOut[ii + 1].qY < succPosYMin) succPosYMin = _mxPezzoOut[ii + 1].qY;
                    if (_mxPezzoOut[ii].qY > succPosYMax) succPosYMax = _mxPezzoOut[ii].qY;
                    if (_mxPezzoOut[ii + 1].qY > succPosYMax) succPosYMax = _mxPezzoOut[ii + 1].qY;
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Same scan along a Y row, returning the lowest and highest X.
        /// </summary>
        private void DeterminaLavorazioniLimiteXaPariY(int start, int end, ref double succPosXMin, ref double succPosXMax)
        {
            int ii;

            succPosXMin = 5000.0;
            succPosXMax = -5000.0;
            for (ii = start; ii < end; ii++)
            {
                if (Math.Abs(_mxPezzoOut[start].qY - _mxPezzoOut[ii + 1].qY) < DELTA_POS_FOR_GRECA)
                {
                    if (_mxPezzoOut[ii].qX < succPosXMin) succPosXMin = _mxPezzoOut[ii].qX;
                    if (_mxPezzoOut[ii + 1].qX < succPosXMin) succPosXMin = _mxPezzoOut[ii + 1].qX;
                    if (_mxPezzoOut[ii].qX > succPosXMax) succPosXMax = _mxPezzoOut[ii].qX;
                    if (_mxPezzoOut[ii + 1].qX > succPosXMax) succPosXMax = _mxPezzoOut[ii + 1].qX;
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Exchanges the records at two list positions; the bubble sorts use it for every move.
        /// </summary>
        private void SwapItem(int nItem1, int nItem2)
        {
            RecMxPezzoOut item;
            item = _mxPezzoOut[nItem1];
            _mxPezzoOut[nItem1] = _mxPezzoOut[nItem2];
            _mxPezzoOut[nItem2] = item;
        }

        /// <summary>
        /// List.Sort is not stable, so records equal on all five S fields may change their relative
        /// order.
        /// </summary>
        private void ArrangeSequence()
        {
            IComparer<RecMxPezzoOut> ic;

            ic = new CompareSequence();
            _mxPezzoOut.Sort(ic);
        }

        /// <summary>
        /// For each face row 0 to 128 in turn, moves to the front of the remaining tail every
        /// record whose face is in that row or an earlier one. It then finds the first and last
        /// record of exactly this row and orders that block by code. A row with a single record is
        /// left where it is and the start is set to it, so it stays ahead of later rows.
        /// </summary>
        private void ArrangeByCodop(int initBloccoFacce)
        {
            bool swap;
            bool bFoundWork;
            int ii;
            int finBloccoFacce = 0;
            short rowSide = 0; //facce dei blocchi ottenuti da MxFace

            // The tables must be rebuilt first, because both loops below read them.
            SetMxSideAndMxCodOpInfo();

            /********************************
             * CrossBorders: le facce da lavorare comprensive delle facce finte 7..129 
             * vengono portate nelle prime posizioni
             ********************************/
            for (; rowSide < MAXROWMXFACCE; rowSide++)
            {
                do
                {
                    swap = false;
                    for (ii = initBloccoFacce; ii < _mxPezzoOut.Count - 1; ii++)
                    {
                        if (!IsWorkInOrderSideAll(_mxPezzoOut[ii], rowSide) && IsWorkInOrderSideAll(_mxPezzoOut[ii + 1], rowSide))
                        {
                            SwapItem(ii, ii + 1);
                            swap = true;
                        }
                    }
                } // do
                while (swap);

                /********************************
                * in rowSide blocca facce, 
                * e i blocchi lavorazioni all'interno delle facce, 
                * rappresentati da MxCodOp
                ********************************/
                bFoundWork = false;
                // fin starts at the old start, so a row with zero or one record fails the init <
                // fin test below.
                finBloccoFacce = initBloccoFacce;
                for (ii = initBloccoFacce; ii < _mxPezzoOut.Count; ii++)
                {
                    if (IsWorkInOrderSide(_mxPezzoOut[ii], rowSide))
                    {
                        if (!bFoundWork)
                        {
                            initBloccoFacce = ii;
                            bFoundWork = true;
                        }
                        else
                        {
                            finBloccoFacce = ii;
                        }
                    }
                }

                /********************************
                 * bloccoFacci è il contenitore delle lavorazioni da ordinare
                 ********************************/
                if (initBloccoFacce < finBloccoFacce)
                {
                    OrdinaBloccoLavorazioni(initBloccoFacce, finBloccoFacce, rowSide);
                    // The next row's search starts after this block, so records already ordered
                    // are not moved again.
                    initBloccoFacce = finBloccoFacce + 1;
                }
            }
        }

        /// <summary>
        /// Face rows above 6 share code row 6, which holds only zeros. For each of the seven codes
        /// in priority order, records matching it are moved to the front of the remaining range,
        /// and the first and last match bound the code block. A block of two or more is ordered by
        /// X in the row's configured direction and, if enabled, passed to OttimizzaCambiUtensile.
        /// </summary>
        private void OrdinaBloccoLavorazioni(int initBloccoFacce, int fineBloccoFacce, short rowSide)
        {
            int ii, colCodOp, init, rowWork;
            bool swap;
            bool bFoundWork;

            rowWork = rowSide;

            if (rowWork > MAXCOLMXFACCE)
                rowWork = MAXCOLMXFACCE;

            for (colCodOp = 0; colCodOp < MAXROWMXORDINAMENTI; colCodOp++)
            {
                do
                {
                    swap = false;
                    for (ii = initBloccoFacce; ii < fineBloccoFacce; ii++)
                    {
                        if (!IsWorkInOrderCodOp(rowWork, colCodOp, ii) && IsWorkInOrderCodOp(rowWork, colCodOp, ii + 1))
                        {
                            SwapItem(ii, ii + 1);
                            swap = true;
                        }
                    }
                } // do
                while (swap);

                bFoundWork = false;
                init = initBloccoFacce;
                for (ii = initBloccoFacce; ii < fineBloccoFacce + 1; ii++)
                {
                    if (IsWorkInOrderCodOp(rowWork, colCodOp, ii))
                    {

                        if (!bFoundWork)
                        {
                            init = initBloccoFacce = ii;
                            bFoundWork = true;

                        }
                        else
                        {
                            init = ii;
                        }
                    }
                }
                // init now holds the last match; a block of one record is not sorted.
                if (initBloccoFacce < init)
                {
                    OrdinaSequenzaBloccoLavorazioni(initBloccoFacce, init, _mxCodOpInfo[rowWork].XDirection);

                    if (_mxCodOpInfo[rowWork].OptimzeCU == true)
                        OttimizzaCambiUtensile(initBloccoFacce, init);
                }
                // The range shrinks past the block; when at most one record is left after it, the
                // remaining codes are skipped.
                if (bFoundWork)
                {
                    initBloccoFacce = init + 1;
                    if (init >= fineBloccoFacce - 1)
                        break;
                }
            }
        }

        /// <summary>
        /// For each record accepted by IsSetupMill, later records in the block with the same T[0]
        /// and T[1] are moved directly after it, unless the next record already matches. The moved
        /// record becomes the next item1, so matches chain: A, x, A2, y, A3 becomes A, A2, A3, x,
        /// y.
        /// </summary>
        private void OttimizzaCambiUtensile(int initBloccoOrdinamenti, int fineBloccoOrdinamenti)
        {
            for (int item1 = initBloccoOrdinamenti; item1 < fineBloccoOrdinamenti; item1++)
            {
                if(RecMxPezzoOut.IsSetupMill(_mxPezzoOut[item1]))
                {
                    for (int item2 = item1+1; item2 <= fineBloccoOrdinamenti; item2++)
                    {
                        if (RecMxPezzoOut.IsSetupMill(_mxPezzoOut[item2]) &&
                            _mxPezzoOut[item1].T[0] == _mxPezzoOut[item2].T[0] &&
                            _mxPezzoOut[item1].T[1] == _mxPezzoOut[item2].T[1])
                        {
                            // Moving only when item1's neighbour differs keeps an existing
                            // matching pair together instead of inserting between them.
                            if (!(RecMxPezzoOut.IsSetupMill(_mxPezzoOut[item1 + 1]) && 
                                 _mxPezzoOut[item1].T[0] == _mxPezzoOut[item1 + 1].T[0] &&
                                 _mxPezzoOut[item1].T[1] == _mxPezzoOut[item1 + 1].T[1]))
                            {
                                RecMxPezzoOut ferroDiCavallo = _mxPezzoOut[item2];
                                _mxPezzoOut.RemoveAt(item2);
                                _mxPezzoOut.Insert(item1 + 1, ferroDiCavallo);
                            }
                        }
                    }
                }
            }
        }

        /**
         * Ordinamento della sequenza dei codiciOp, tenendo conto del verso di percorrenza di XPos ed XNeg
         */
        private void OrdinaSequenzaBloccoLavorazioni(int initBloccoOrdinamenti, int fineBloccoOrdinamenti, OrderMode orderMode)
        {
            ArrangeX(initBloccoOrdinamenti, fineBloccoOrdinamenti, orderMode);
        }

        /// <summary>
        /// True when the record's face appears in any of rows 0 to rowSide; a cell holding 0
        /// matches records on face 0.
        /// </summary>
        private bool IsWorkInOrderSideAll(RecMxPezzoOut item, short rowSide)
        {
            for (int ii = 0; ii <= rowSide; ii++)
            {
                for (int jj = 0; jj < MAXCOLMXFACCE; jj++)
                {
                    if (item.Faccia == _mxSideInfo[ii, jj])
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks only row rowSide, which marks the exact block for that row.
        /// </summary>
        private bool IsWorkInOrderSide(RecMxPezzoOut item, short rowSide)
        {
            for (int jj = 0; jj < MAXCOLMXFACCE; jj++)
            {
                if (item.Faccia == _mxSideInfo[rowSide, jj])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A router with T[14] equal to 1 matches only a column holding wkAngolarRouter, never its
        /// own code; any other record matches when its CodOp equals the column's code.
        /// </summary>
        private bool IsWorkInOrderCodOp(int rowSide, int colCodOp, int nItem)
        {
            if (_mxPezzoOut[nItem].CodOp == (short)enOptimizeOrderWork.wkRouter)   //se router
            {                                                                       //distinguo router angolare da router std
                if (_mxPezzoOut[nItem].T[14] == 1)
                {
                    if ((int)enOptimizeOrderWork.wkAngolarRouter == _mxCodOpInfo[rowSide].CodOp[colCodOp])
                        return true;
                }                                                                              
                else
                {
                    if (_mxPezzoOut[nItem].CodOp == _mxCodOpInfo[rowSide].CodOp[colCodOp])
                        return true;
                }
                return false;
            }
            else
            {
                if (_mxPezzoOut[nItem].CodOp == _mxCodOpInfo[rowSide].CodOp[colCodOp])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the 6×6 side order into rows 0 to 5, swapping faces 4 and 6 for a mirrored area
        /// and faces 3 and 5 when mirrorY is set.
        /// </summary>
        private void SetMxSideAndMxCodOpInfo()
        {
            short rr, cc;

            for (rr = 0; rr < MAXCOLMXFACCE; rr++)
            {
                for (cc = 0; cc < MAXCOLMXFACCE; cc++)
                {
                    _mxSideInfo[rr, cc] = _pgmInfo.mxSideOrder[rr, cc];

                    if (_pgmInfo.compileMode == AreaMode.Area_Mirror)
                    {
                        if (_mxSideInfo[rr, cc] == 4)
                            _mxSideInfo[rr, cc] = 6;
                        else if (_mxSideInfo[rr, cc] == 6)
                            _mxSideInfo[rr, cc] = 4;
                    }
                    if (_pgmInfo.mirrorY == true)
                        if (_mxSideInfo[rr, cc] == 3)
                            _mxSideInfo[rr, cc] = 5;
                        else if (_mxSideInfo[rr, cc] == 5)
                            _mxSideInfo[rr, cc] = 3;
                }
            }

            // An mxCodeOrder row holds seven codes in columns 0 to 6, the grouping flag in column
            // 7 and the X direction in column 8 (0 ascending, anything else descending); row 6
            // gets all-zero codes.
            for (rr = 0; rr < MAXROWMXORDINAMENTI; rr++)
            {
                _mxCodOpInfo[rr] = new StructRecordOrder();
                if (rr < MAXCOLMXFACCE)
                {
                    for (cc = 0; cc < MAXROWMXORDINAMENTI; cc++)
                    {
                        _mxCodOpInfo[rr].CodOp[cc] = _pgmInfo.mxCodeOrder[rr, cc];
                    }
                    _mxCodOpInfo[rr].OptimzeCU = (_pgmInfo.mxCodeOrder[rr, 7] == 0 ? false : true);
                    _mxCodOpInfo[rr].XDirection = (_pgmInfo.mxCodeOrder[rr, 8] == 0 ? OrderMode.XIncreasing : OrderMode.XDecreasing);
                }
                else
                {
                    for (cc = 0; cc < MAXROWMXORDINAMENTI; cc++)
                    {
                        _mxCodOpInfo[rr].CodOp[cc] = 0;
                    }
                    _mxCodOpInfo[rr].OptimzeCU = false;
                    _mxCodOpInfo[rr].XDirection = OrderMode.XIncreasing;
                }
            }

            // Row 6 lists faces 1 to 6, so faces absent from the configured rows are still grouped
            // there.
            for (rr = 0; rr < MAXCOLMXFACCE; rr++)
            {
                _mxSideInfo[MAXCOLMXFACCE, rr] = (short)(rr + 1);
            }

            //Si arriva a 129 in are speciali
            for (rr = MAXCOLMXFACCE + 1; rr < MAXROWMXFACCE; rr++)
            {
                // Rows 7 to 128 each hold, in column 0, one face number equal to the row index.
                _mxSideInfo[rr, 0] = (rr);
            }

        }
    }
}
