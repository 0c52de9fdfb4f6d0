; Šablona programu pro PMD 85
                  cpu   8080
                  org   0

start:            lxi   sp,stack                ; zásobník
                  mvi   b,10                    ; počet opakování
                  lxi   h,buffer
loop:             call  store
                  inx   h
                  dcr   b
                  jnz   loop
                  hlt

; uloží hodnotu B na adresu HL
store:            mov   m,b
                  ret

buffer:           ds    10
                  ds    32
stack:
                  end
